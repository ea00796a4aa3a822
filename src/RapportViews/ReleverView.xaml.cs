/*
 * Shows one account's statement between two dates and totals its credits and debits. Both the
 * constructor and the date button go through ShowSoldeRelever. That method queries the movements,
 * fills the list control and listSolde in the same order, and updates the labels. Because the two
 * lists stay aligned, a selected row index also indexes listSolde. Double-clicking a row of group
 * 451 opens PaiementFournisseur for that row.
 */
using Kp_ShopLibrary.tComptes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Kp_Shop.RapportViews
{
    /// <summary>
    /// Interaction logic for ReleverView.xaml
    /// </summary>
    public partial class ReleverView : Window
    {
        List<CompteModel> listStockArticle = new List<CompteModel>();
        CompteDataAccess dbSolde = new CompteDataAccess();
        private List<CompteModel> listSolde = new List<CompteModel>();
        private string date_debut = "";
        private string date_fin = "";
        private int numCompte= 0;


        public ReleverView(int numCompte, string dateDebut, string dateFin,string designationRelever)
        {
            InitializeComponent();
            // The incoming date strings are parsed only to set the pickers; the first query uses
            // the strings exactly as passed in.
            DP2.SelectedDate = Convert.ToDateTime(dateFin);
            DP1.SelectedDate = Convert.ToDateTime(dateDebut);
            itemsReleverDeCompte.Items.Clear();
            this.numCompte = numCompte;
            this.txtEnteteRelever.Text += designationRelever;
            this.date_debut = dateDebut;
            this.date_fin = dateFin;
            this.ShowSoldeRelever(numCompte, this.date_debut, this.date_fin);
        }

        private void btnChoixEcartDate(object sender, RoutedEventArgs e)
        {
            // A cleared picker has no date: the range shown stays as it is.
            if (this.DP1.Text == "" || this.DP2.Text == "")
                return;
            this.itemsReleverDeCompte.Items.Clear();
            // The picker's displayed text is converted back to a date and rewritten as yyyy-MM-dd,
            // the form the query receives.
            this.date_debut = Convert.ToDateTime(this.DP1.Text).ToString("yyyy-MM-dd");
            this.date_fin = Convert.ToDateTime(this.DP2.Text).ToString("yyyy-MM-dd");
            this.ShowSoldeRelever(this.numCompte, this.date_debut, this.date_fin);
        }
        private void ShowSoldeRelever(int numCompte, string date_debut, string date_fin)
        {
            itemsReleverDeCompte.Items.Clear();
            listSolde.Clear();
            List<Kp_ShopLibrary.tComptes.CompteModel> listSoldesArticle = dbSolde.ReleverDeCompte(numCompte, date_debut, date_fin);
            foreach (Kp_ShopLibrary.tComptes.CompteModel listSoldeCompte in listSoldesArticle)
            {
                itemsReleverDeCompte.Items.Add(listSoldeCompte);
                listSolde.Add(listSoldeCompte);
            }
            SetTotaSolde(listSoldesArticle);
            if (listSolde.Count > 0)
            {
                // The balance label shows the first row's Solde as returned by the query. When the
                // period has no rows, the label keeps its earlier text.
                txtLabelSolde.Text = "$ " + listSolde[0].Solde;
            }
        }
        private void printBtnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Not yet ready");
        }
        private void SetTotaSolde(List<CompteModel> mvt)
        {
            double debit = 0;
            double credit = 0;
            double solde=0;
            for (int i=0;i<mvt.Count;i++)
            {
                credit += Convert.ToDouble(mvt[i].Credit);
                debit += Convert.ToDouble(mvt[i].Debit);
                // Each pass recomputes the balance as the first row's Solde plus the net credits
                // so far. For example, a first Solde of 100, then a credit of 50, then a debit of
                // 30 gives 150 and finally 120.
                solde = Convert.ToDouble(mvt[0].Solde)+(credit-debit);
                // The labels are written inside the loop, so only the last pass counts. An empty
                // list leaves all three labels unchanged.
                txtInitial.Text = "$ " + (solde).ToString();
                txtTotalCreditLabel.Text = "$ " + (credit).ToString();
                txtTotalDebitLabel.Text = "$ " + (debit).ToString();
            }
        }

        private void doubleReleverDeCompte(object sender, MouseButtonEventArgs e)
        {
            // A double click on the header or an empty area selects no row.
            if (this.itemsReleverDeCompte.SelectedIndex < 0)
                return;
            string designationCompte = listSolde[this.itemsReleverDeCompte.SelectedIndex].DesignationCompte;
            int Qte = listSolde[this.itemsReleverDeCompte.SelectedIndex].Qte;
            double montantPayer= listSolde[this.itemsReleverDeCompte.SelectedIndex].Credit;
            string date = listSolde[this.itemsReleverDeCompte.SelectedIndex].DateOp;
            string reference = listSolde[this.itemsReleverDeCompte.SelectedIndex].reference;
            //si le compte selectionné est le compte de dettes envers les fournissseurs, si le montant par le client est superieur ou egal a zero,
            //s pour cela on ouvre la page de paiement
            if (listSolde[this.itemsReleverDeCompte.SelectedIndex].GroupeCompte == 451 && Convert.ToDouble(listSolde[this.itemsReleverDeCompte.SelectedIndex].Credit) >= 0)
            {
                // The statement's own account number is passed, not a value from the row. The
                // payment window opens non-modally, so the statement stays usable while it is
                // open.
                PaiementFournisseur pay = new PaiementFournisseur(numCompte, designationCompte, Qte, "Paiement "+ reference+" en date du "+date, montantPayer);
                pay.Show();
            }
        }
    }
}
