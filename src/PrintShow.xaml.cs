/*
 * Shows a list of payment lines with their total and a new invoice number, prints that view, and
 * then records the lines as either a sale or a purchase. The mode depends on compteFournisseur:
 * the second constructor sets it, and when it is nonzero the lines are a purchase, while the first
 * constructor leaves it at 0 for a sale. Once the print is confirmed, one operation is added, and
 * each line then gets a stock movement and an accounting entry under that operation's number. The
 * caller's grid, list and amount text boxes are then reset.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Kp_Shop.Views;
using Kp_ShopLibrary.tOperations;
using Kp_ShopLibrary.tMvtStocks;
using Kp_ShopLibrary.Comptabilite;


namespace Kp_Shop
{
	public partial class PrintShow : Window
	{

		DataGrid datagrid;
		string strDate;
		double total = 0;
		int numeroFacture;
		TextBox txt_dollars;
		TextBox txt_franc;
		int CompteStock;
		/// <summary>
		/// Stays 0 when the first constructor is used, which selects sale mode in both
		/// ShowListArticleVente and printBtnClick.
		/// </summary>
		int compteFournisseur;

		OperationDataAccessLayer operation = new OperationDataAccessLayer();

		MvtStockDataAccess mvt = new MvtStockDataAccess();

		/// <summary>
		/// Holds the caller's list itself, so the Clear at the end of recording also empties the
		/// caller's list.
		/// </summary>
		public List<PayModel> listPay = new List<PayModel>();
		ManiereDePayerModel model = new ManiereDePayerModel();
		string designationFournisseur = "";

		public PrintShow(List<PayModel> afficherPay, DataGrid data, TextBox txtDollars, TextBox txtFranc, ManiereDePayerModel modelManiere)
		{

			this.InitializeComponent();
			
			model = modelManiere;
			datagrid = data;
			listPay = afficherPay;
			ShowListArticleVente();
			DateTime d = System.DateTime.Now;
			strDate = d.ToString("yyyy-MM-dd");
			// The number comes from the stock-movement layer, and the label puts "00" and the date
			// around it, so 42 gives "0042-" followed by the yyyy-MM-dd date.
			numeroFacture = mvt.getNouveauMvtStock();
			txtBlock_NoFacture.Text = "00" + numeroFacture.ToString() + "-" + strDate;

			txtBlock_Date.Text = strDate;

			txt_dollars = txtDollars;
			txt_franc = txtFranc;
		}

		/// <summary>
		/// The supplier account is assigned before ShowListArticleVente runs, so the total is built
		/// from purchase subtotals; moving that call earlier would sum sale subtotals instead.
		/// </summary>
		public PrintShow(List<PayModel> afficherPay, DataGrid data, TextBox txtDollars, TextBox txtFranc, int compteStock, int compteFournisseur, string designationFournisseur)
		{

			this.InitializeComponent();
			CompteStock = compteStock;
			this.compteFournisseur = compteFournisseur;
			this.designationFournisseur = designationFournisseur;
			datagrid = data;
			listPay = afficherPay;
			ShowListArticleVente();
			DateTime d = System.DateTime.Now;
			strDate = d.ToString("yyyy-MM-dd");
			numeroFacture = mvt.getNouveauMvtStock();
			txtBlock_NoFacture.Text = "00" + numeroFacture.ToString() + "-" + strDate;

			txtBlock_Date.Text = strDate;

			txt_dollars = txtDollars;
			txt_franc = txtFranc;
		}





		private void ShowListArticleVente()
		{
			listViewImprimer.Items.Clear();
			// total is not reset here, and each constructor calls this method only once. For
			// example, purchase lines with sousTotalAchat 10 and 2.5 show "$ 12.5".
			foreach (var vente in listPay)
			{
				listViewImprimer.Items.Add(vente);
				if (compteFournisseur != 0)
				{

					total += vente.sousTotalAchat;
				}
				else
				{
					total += vente.sousTotal;
				}


			}

			txtBlock_total.Text = "$ " + total.ToString();


		}


		private void printBtnClick(object sender, RoutedEventArgs e)
		{
			try
			{
				// The finally block re-enables and closes the window in every case, so cancelling
				// the dialog closes it with nothing recorded.
				this.IsEnabled = false;
				PrintDialog printDialog = new PrintDialog();

				var res = printDialog.ShowDialog();
				if (res == true)
				{
					Visibility = System.Windows.Visibility.Hidden;
					btnIimprimer.Visibility = System.Windows.Visibility.Hidden;
					// Recording runs only after PrintVisual returns, so if printing throws,
					// nothing is written.
					printDialog.PrintVisual(print, "Invoice");
					if (compteFournisseur != 0)
					{
						EffectuerAchat(listPay);

					}
					else
					{
						EffectuerVenter(listPay);

					}
					Close();
				}
			}
			finally
			{
				this.IsEnabled = true;
				this.Close();
			}

		}


		private void EffectuerVenter(List<PayModel> listVente)
		{

			ComptabiliteDataAcceesModel comptabilite = new ComptabiliteDataAcceesModel();
			OperationModel newopration = new OperationModel();
			// With Libelle "Vente" and three lines, the operation label is "Vente de 3
			// article(s)".
			newopration.Libelle = model.Libelle + " de " + listVente.Count.ToString() + " article(s)";
			newopration.NomUt = MainWindow.NomUtilisateur;
			newopration.CodeEtatdeBesoin = "Eb";
		
			string numOperation = operation.AjouterOperation(newopration);


			foreach (var vente in listVente)
			{
				MvtStockModel mvtModel = new MvtStockModel();
				mvtModel.CodeArticle = vente.codeArticle;
				mvtModel.NumOperation = numOperation;
				mvtModel.QteSortie = vente.Qte;
				mvtModel.QteEntree = 0;
				// The outgoing stock value is the purchase subtotal, while the sale amounts use
				// sousTotal.
				mvtModel.Sortie = vente.sousTotalAchat;
				mvtModel.Entree = 0;

				//Ici on calcul la sortie de produit
				mvtModel.QteSortieVente = vente.Qte;
				mvtModel.QteEntreeAchat = 0;
				mvtModel.SommeVente = vente.sousTotal;
				mvtModel.SommeAchat = 0;
				mvtModel.Vente = vente.sousTotal;


				mvtModel.CodeDepot = "DP1";
				mvtModel.PVentUN = vente.PrixVente;
				mvtModel.RefComptabilite = "";
				mvtModel.PR = vente.PrixAchat;
				mvt.AjouterMvtStock(mvtModel);


				OperationComptableModel opComptable = new OperationComptableModel();
				// Each line posts its own accounting entry between the debit and credit accounts
				// of the payment method, linked to the shared operation number.
				opComptable.Montant = vente.sousTotal;
				opComptable.NumCompteDebitEntree = Convert.ToString(model.NumeroCompteDebit);
				opComptable.NumCompteCreditSortie = Convert.ToString(model.NumeroCompteCredit);
				opComptable.DesignationCompteCreditSortie = model.DesignationCompteCreditSortie;
				opComptable.DesignationCompteDebitEntree = model.DesignationCompteDebitEntree;
				opComptable.Qte = vente.Qte;
				opComptable.Libelle = model.Libelle + " de " + vente.designation;
				opComptable.NumOperation = numOperation;

				comptabilite.NouveauMvtCompte(opComptable);

			}
			// listVente is the same list as listPay, so it is cleared only after the loop;
			// clearing it inside the foreach would break the enumeration.
			datagrid.Items.Clear();
			listPay.Clear();
			txt_dollars.Text = "$ 0.0";
			txt_franc.Text = "0.0 Fc";

			MessageBox.Show("Vente bien éffectuée");

		}

		private void EffectuerAchat(List<PayModel> listVente)
		{

			ComptabiliteDataAcceesModel comptabilite = new ComptabiliteDataAcceesModel();
			OperationModel newopration = new OperationModel();
			// Three lines give the label "Achat de 3Article(s)".
			newopration.Libelle = "Achat de " + listVente.Count.ToString() + "Article(s)";
			newopration.NomUt = MainWindow.NomUtilisateur;
			newopration.CodeEtatdeBesoin = "Eb";
			
			string numOperation = operation.AjouterOperation(newopration);


			foreach (var vente in listVente)
			{
				MvtStockModel mvtModel = new MvtStockModel();
				mvtModel.CodeArticle = vente.codeArticle;
				mvtModel.NumOperation = numOperation;
				mvtModel.QteSortie = 0;
				mvtModel.QteEntree = vente.Qte;
				mvtModel.Sortie = 0;
				mvtModel.Entree = vente.sousTotalAchat;

				mvtModel.QteSortieVente = 0;
				mvtModel.QteEntreeAchat = vente.Qte;
				mvtModel.SommeVente = 0;
				mvtModel.SommeAchat = vente.sousTotalAchat;
				mvtModel.Vente = 0;
				// Only this purchase path sets Achat; the sale path leaves it unassigned.
				mvtModel.Achat = vente.sousTotalAchat;


				mvtModel.CodeDepot = "DP1";
				mvtModel.PVentUN = vente.PrixVente;
				mvtModel.RefComptabilite = "";
				mvtModel.PR = vente.PrixAchat;
				mvt.AjouterMvtStock(mvtModel);


				OperationComptableModel opComptable = new OperationComptableModel();
				// Debits the stock account and credits the supplier account with the purchase
				// subtotal, with a fixed designation on the debit side.
				opComptable.Montant = vente.sousTotalAchat;
				opComptable.NumCompteDebitEntree = Convert.ToString(CompteStock);
				opComptable.NumCompteCreditSortie = Convert.ToString(compteFournisseur);
				opComptable.DesignationCompteCreditSortie = designationFournisseur;
				opComptable.DesignationCompteDebitEntree = "BUNIA STOCK";
				opComptable.Qte = vente.Qte;
				opComptable.Libelle = "Achat de " + vente.designation;
				opComptable.NumOperation = numOperation;

				comptabilite.NouveauMvtCompte(opComptable);

			}
			datagrid.Items.Clear();
			listPay.Clear();
			txt_dollars.Text = "$ 0.0";
			txt_franc.Text = "0.0 Fc";

			MessageBox.Show("Achat bien éffectuée");

		}



	}




}
