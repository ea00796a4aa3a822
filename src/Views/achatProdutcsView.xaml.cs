/*
 * A WPF control for entering stock purchases. The user picks articles from the stock list by
 * clicking, text search or barcode, and they go into a cart held in affichePay and shown in
 * itemsPayAchat. Quantity buttons, ticks and deletions edit that cart, and TotalValue repaints the
 * dollar and franc totals after each change. Two combos share one list of supplier accounts and
 * set compteFournisseur. Valider calls EffectuerAchat, which records one operation and, for each
 * cart row, a stock movement and an accounting entry, then empties the cart; the other button
 * prints it.
 */
using Kp_ShopLibrary;
using Kp_ShopLibrary.Comptabilite;
using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tMvtStocks;
using Kp_ShopLibrary.tOperations;
using Kp_ShopLibrary.tStocks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Kp_Shop.Views
{
    /// <summary>
    /// Interaction logic for achatProdutcsView.xaml
    /// </summary>
    public partial class achatProdutcsView : UserControl
    {
        /// <summary>
        /// Account number debited for every purchase line in EffectuerAchat and passed to
        /// PrintShow; it is static, so all instances share it.
        /// </summary>
        public static int CompteStock = 621001;
        

        OperationDataAccessLayer operation = new OperationDataAccessLayer();
        MvtStockDataAccess mvt = new MvtStockDataAccess();
        StockDataAccess db = new StockDataAccess();
        /// <summary>
        /// Rows ticked for deletion, matched by numero. ClickSupprimerAchatArticleSelected consumes
        /// the list, and reset and validation clear it.
        /// </summary>
        List<PayModel> deleteList = new List<PayModel>();
        /// <summary>
        /// The cart. itemsPayAchat.Items holds the same PayModel objects in the same order, so an
        /// index into the view is an index here. Each row's numero is kept equal to its position
        /// plus one.
        /// </summary>
        List<PayModel> affichePay = new List<PayModel>();
        public string itemSelectionQte = "";
        public int selectIndex = -2;

        CompteDataAccess compteData = new CompteDataAccess();
        List<CompteModel> listCompteFournisseur = new List<CompteModel>();

        /// <summary>
        /// The supplier credited on validation. It starts as the first account returned, and each
        /// combo change replaces it.
        /// </summary>
        public int compteFournisseur;
        public string designationFournisseur;

        private int select;
        public achatProdutcsView()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because it fills controls that only exist once the
            // XAML is loaded.
            ShowListArticleAchat();
            setFournisseur();
        }

        private void ShowListArticleAchat(){
            itemsListViewAffiche.Items.Clear();
            var Liste = db.listeStock();
            foreach (var item in Liste)
            {
                itemsListViewAffiche.Items.Add(item);
            }
        }

        /// <summary>
        /// Both combos get the same list object, so the same index means the same account in each.
        /// With no accounts, compteFournisseur stays 0 and designationFournisseur stays null.
        /// </summary>
        private void setFournisseur(){
            var compte = compteData.listCompte(451);
            comboFournisseur.ItemsSource = compte;
            comboCompte.ItemsSource = compte;
            listCompteFournisseur = compte;
            if (listCompteFournisseur.Count !=0){
                compteFournisseur = listCompteFournisseur[0].NumCompte;
                designationFournisseur = listCompteFournisseur[0].DesignationCompte;
            }
                
        }

        /// <summary>
        /// Reloads the whole stock on every keystroke and keeps the articles whose designation
        /// contains the typed text, as a case-sensitive substring match. Empty text shows every
        /// article again.
        /// </summary>
        private void clickSearchArticleAchat(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            List<StockModel> listeStock = this.db.listeStock();
            if (txt.Text != "")
            {
                itemsListViewAffiche.Items.Clear();
                for (var i = 0; i < listeStock.Count; i++)
                {
                    if (listeStock[i].DesegnationArticle.Contains(txt.Text))
                    {
                        itemsListViewAffiche.Items.Add(listeStock[i]);
                    }
                }
            }
            else
            {
                itemsListViewAffiche.Items.Clear();
                for (var i = 0; i < listeStock.Count; i++)
                {
                    itemsListViewAffiche.Items.Add(listeStock[i]);
                }
            }


        }

        private void clickDiminuerBtnQteAchat(object sender, RoutedEventArgs e)
        {
            // Like +, it acts on the row whose button is pressed, which it selects.
            itemsPayAchat.SelectedItem = (sender as Button).DataContext;
            // The guard stops quantities at zero. A row at 0 stays in the cart with zero
            // subtotals: Qte 1 at PrixAchat 5 becomes Qte 0 and sousTotalAchat 0.
            if (affichePay[itemsPayAchat.SelectedIndex].Qte >= 1)
            {
                affichePay[itemsPayAchat.SelectedIndex].Qte -= 1;
                // Both subtotals are recomputed from unit price times quantity rather than
                // adjusted by one price, so they cannot drift from Qte.
                affichePay[itemsPayAchat.SelectedIndex].sousTotal = affichePay[itemsPayAchat.SelectedIndex].PrixVente * affichePay[itemsPayAchat.SelectedIndex].Qte;
                affichePay[itemsPayAchat.SelectedIndex].sousTotalAchat = affichePay[itemsPayAchat.SelectedIndex].PrixAchat * affichePay[itemsPayAchat.SelectedIndex].Qte;

                PayModel model = affichePay[itemsPayAchat.SelectedIndex];
                // This relies on the view and affichePay being in the same order; Refresh then
                // repaints the edited row.
                itemsPayAchat.Items[itemsPayAchat.SelectedIndex] = model;
                itemsPayAchat.Items.Refresh();

                TotalValue(affichePay);
            }
        }

        /// <summary>
        /// There is no upper limit on the quantity here.
        /// </summary>
        private void clickAjouterBtnQteAchat(object sender, RoutedEventArgs e)
        {
            itemsPayAchat.SelectedItem = (sender as Button).DataContext;
            affichePay[itemsPayAchat.SelectedIndex].Qte += 1;
            affichePay[itemsPayAchat.SelectedIndex].sousTotal = affichePay[itemsPayAchat.SelectedIndex].PrixVente * affichePay[itemsPayAchat.SelectedIndex].Qte;
            affichePay[itemsPayAchat.SelectedIndex].sousTotalAchat = affichePay[itemsPayAchat.SelectedIndex].PrixAchat * affichePay[itemsPayAchat.SelectedIndex].Qte;


            PayModel model = affichePay[itemsPayAchat.SelectedIndex];
            itemsPayAchat.Items[itemsPayAchat.SelectedIndex] = model;
            itemsPayAchat.Items.Refresh();

            TotalValue(affichePay);
        }

        /// <summary>
        /// Sums sousTotalAchat, the purchase subtotal, and shows the franc total as that sum times
        /// 2000. With rows of 12.5 and 7.5 it shows "$ 20" and "40000 Fc".
        /// </summary>
        private void TotalValue(List<PayModel> list)
        {
            double total = 0.0d;

            // When the cart is empty the loop below never runs, so this branch is what resets both
            // labels to zero.
            if (itemsPayAchat.Items.Count == 0)
            {
                txtTotalDollars.Text = "$ " + Convert.ToString(total);
                txtTotalFranc.Text = Convert.ToString(total * 2000) + " Fc";
            }

            // The labels are rewritten on each pass, and the last pass leaves the full sum.
            foreach (var item in list)
            {
                total = total + item.sousTotalAchat;
                txtTotalDollars.Text = "$ " + Convert.ToString(total);
                txtTotalFranc.Text = Convert.ToString(total * 2000) + " Fc";
            }
        }

        private void ClickSelectArticle(object sender, MouseButtonEventArgs e)
        {

            // Double-clicking with nothing selected gives a null model and adds nothing.
            StockModel model = itemsListViewAffiche.SelectedItem as StockModel;
            if (model != null)
            {
                string designation = model.DesegnationArticle;
                double prixAchat = Convert.ToDouble(model.PrixAchat);
                double prixVente = Convert.ToDouble(model.PrixVente);
                string codeArticle = model.CodeArticle;

                AjouterElementVente(designation, prixAchat, prixVente, codeArticle);
            }
        }

        /// <summary>
        /// Appends a new row with quantity 1 and then merges duplicates by designation. If an
        /// earlier row has the same designation, that row gains one unit and the appended row is
        /// removed. With cart [A qty 1], adding A appends A numero 2, the loop matches index 0, A
        /// becomes qty 2 and the appended row is dropped, so numbering stays contiguous.
        /// </summary>
        private void AjouterElementVente(string designation, double prixAchat, double prixVente, string codeArticle)
        {


            // This branch matches the other one for an empty cart, where numero 1 equals Count +
            // 1.
            if (affichePay.Count == 0)
            {
                PayModel model = new PayModel();
                model.designation = designation;
                model.PrixAchat = prixAchat;
                model.PrixVente = prixVente;
                model.codeArticle = codeArticle;
                model.Qte = 1;
                model.numero = 1;
                model.sousTotal = prixVente;
                model.sousTotalAchat = prixAchat;
                model.isItemSelected = false;
                this.affichePay.Add(model);
                itemsPayAchat.Items.Add(model);
                TotalValue(affichePay);
            }
            else
            {
                PayModel model = new PayModel();
                model.designation = designation;
                model.PrixAchat = prixAchat;
                model.PrixVente = prixVente;
                model.codeArticle = codeArticle;
                model.Qte = 1;
                model.numero = affichePay.Count + 1;
                model.sousTotal = prixVente;
                model.sousTotalAchat = prixAchat;
                model.isItemSelected = false;
                this.affichePay.Add(model);
                itemsPayAchat.Items.Add(model);
                TotalValue(affichePay);
                // The upper bound excludes the row just appended, so it is only compared against
                // earlier rows.
                for (var i = 0; i < affichePay.Count - 1; i++)
                {
                    if (affichePay[i].designation.Equals(affichePay[affichePay.Count - 1].designation))
                    {
                        // The view is rebuilt from affichePay so it no longer shows the removed
                        // duplicate.
                        itemsPayAchat.Items.Clear();
                        affichePay[i].Qte += 1;
                        affichePay[i].sousTotal = affichePay[i].PrixVente * affichePay[i].Qte;
                        affichePay[i].sousTotalAchat = affichePay[i].PrixAchat * affichePay[i].Qte;
                        this.affichePay.RemoveAt(affichePay.Count - 1);

                        foreach (var item in affichePay)
                        {
                            itemsPayAchat.Items.Add(item);
                            TotalValue(affichePay);
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the view from affichePay and recomputes the totals.
        /// </summary>
        private void refresh()
        {

            itemsPayAchat.Items.Clear();

            for (var i = 0; i < affichePay.Count; i++)
            {


                itemsPayAchat.Items.Add(affichePay[i]);
                TotalValue(affichePay);
            }
        }

        private void txtMontantPayerChanged(object sender, TextChangedEventArgs e)
        {
            Regex regex = new Regex("^[0-9]+$");
            
            var txt = sender as TextBox;

            if (txt.Text != "" && txt.Text != null)
            {
                // With an empty cart the loop does not run and the labels keep their previous
                // text.
                if (regex.IsMatch(txt.Text) && Convert.ToDouble(txt.Text) > 0)
                {
                    double total = 0.0d;
                    foreach (var item in affichePay)
                    {
                        // The change due is computed from sousTotalAchat, the purchase subtotal,
                        // minus the amount paid. With a total of 30 and 20 paid, it shows $ 10 and
                        // 20000 Fc.
                        total = total + item.sousTotalAchat;
                        txtResteDollars.Text = "$ " + Convert.ToString(total - Convert.ToDouble(txt.Text));
                        txtResteFrancs.Text = Convert.ToString(total * 2000 - (Convert.ToDouble(txt.Text) * 2000)) + " Fc ";
                    }

                }
            }
            else
            {
                txtResteFrancs.Text = "0 Fc";
                txtResteDollars.Text = "$ 0";
            }

        }

        /// <summary>
        /// The Valider and print buttons share this handler and are told apart by their Content
        /// text. Printing opens a modal PrintShow with the cart, totals and both accounts, and
        /// leaves the cart in place.
        /// </summary>
        private void ClickImprimer(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (affichePay.Count == 0 )
            {
                if (btn.Content.ToString()=="Valider"){
                    MessageBox.Show("Rien à Valider! ");
                }
                else{ MessageBox.Show("Rien à Imprimer! ");}
                
            }
            else
            {
                if (btn.Content.ToString() == "Valider"){
                    EffectuerAchat(affichePay);
                }
                else{
                    new PrintShow(affichePay, itemsPayAchat, txtTotalDollars, txtTotalFranc, CompteStock, compteFournisseur, designationFournisseur).ShowDialog();
                }
                
            }


        }

        /// <summary>
        /// Clears the cart, the view and the ticks together, so no stale tick can point at a
        /// removed row.
        /// </summary>
        private void ClickResetAchatArticle(object sender, RoutedEventArgs e)
        {

            affichePay.Clear();
            deleteList.Clear();
            itemsPayAchat.Items.Clear();
            TotalValue(affichePay);
        }

        /// <summary>
        /// For each ticked row, removes position numero - 1 and decrements numero for every row
        /// after it. The ticked entries are the same objects as the cart rows, so later ones
        /// already carry their updated numero. With rows 1, 2 and 3 and ticks on 1 and 3, index 0
        /// goes, old row 3 becomes 2, and index 1 goes next.
        /// </summary>
        private void ClickSupprimerAchatArticleSelected(object sender, RoutedEventArgs e)
        {
            // The view is cleared first and rebuilt from affichePay at the end, even when nothing
            // was ticked.
            itemsPayAchat.Items.Clear();
            if (deleteList.Count > 0)
            {

                for (var i = 0; i < deleteList.Count; i++)
                {
                    this.affichePay.RemoveAt(deleteList[i].numero - 1);
                    if (affichePay.Count > (deleteList[i].numero - 1))
                    {
                        for (var j = (deleteList[i].numero - 1); j < affichePay.Count; j++)
                        {
                            affichePay[j].numero = affichePay[j].numero - 1;
                        }

                    }
                }
                TotalValue(affichePay);
                deleteList.Clear();
            }
            foreach (var item in affichePay)
            {
                itemsPayAchat.Items.Add(item);
            }
        }

        /// <summary>
        /// The operation is created first because its returned number links every stock movement
        /// and accounting entry written in the loop. Each row then produces one movement and one
        /// entry for its sousTotalAchat.
        /// </summary>
        private void EffectuerAchat(List<PayModel> listVente)
        {

            ComptabiliteDataAcceesModel comptabilite = new ComptabiliteDataAcceesModel();
           
            OperationModel op = new OperationModel();

            // The count is of cart rows, not of units.
            op.Libelle = "Achat de " + listVente.Count.ToString() + "Article(s)";
            op.NomUt = MainWindow.NomUtilisateur;
            op.CodeEtatdeBesoin = "Eb";

            var numeroOp = this.operation.AjouterOperation(op);

            foreach (var item in listVente)
            {
                MvtStockModel mvtStock = new MvtStockModel();
                mvtStock.CodeArticle = item.codeArticle;
                mvtStock.NumOperation = numeroOp;
                // As a purchase, every outgoing and sale field is zero, and the entry side takes
                // Qte and sousTotalAchat.
                mvtStock.QteSortie = 0;
                mvtStock.QteEntree = item.Qte;
                mvtStock.Sortie = 0;
                mvtStock.Entree = item.sousTotalAchat;
                mvtStock.QteSortieVente = 0;
                mvtStock.QteEntreeAchat = item.Qte;
                mvtStock.SommeVente = 0;
                mvtStock.SommeAchat = item.sousTotalAchat;
                mvtStock.Vente = 0;
                mvtStock.Achat = item.sousTotalAchat;
                mvtStock.CodeDepot = "DP1";
                mvtStock.PVentUN = item.PrixVente;
                mvtStock.RefComptabilite = "";
                mvtStock.PR = item.PrixAchat;

                this.mvt.AjouterMvtStock(mvtStock);

                OperationComptableModel operationCompte = new OperationComptableModel();
                operationCompte.Montant = item.sousTotalAchat;
                // Debits CompteStock and credits the supplier selected in the combos when Valider
                // is clicked.
                operationCompte.NumCompteDebitEntree = Convert.ToString(CompteStock);
                operationCompte.NumCompteCreditSortie = Convert.ToString(compteFournisseur);
                operationCompte.DesignationCompteCreditSortie = designationFournisseur;
                operationCompte.DesignationCompteDebitEntree = "BUNIA STOCK";
                operationCompte.Qte = item.Qte;
                operationCompte.Libelle = "Achat de " + item.designation;
                operationCompte.NumOperation = numeroOp;

                comptabilite.NouveauMvtCompte(operationCompte);

               




            }


            // Emptying the cart means a second click on Valider reports that there is nothing to
            // validate instead of recording the purchase again. Its ticks are forgotten with it.
            itemsPayAchat.Items.Clear();
            affichePay.Clear();
            deleteList.Clear();
            TotalValue(affichePay);
            MessageBox.Show("Achat bien éffectuée");

        }


        /// <summary>
        /// Forces the box on and adds the selected row to deleteList. If an entry with the same
        /// numero is already there, it is replaced and the appended copy is dropped, so each row
        /// appears at most once. It relies on SelectedItem being the row whose box was clicked.
        /// </summary>
        private void McCheckBox_checkedArticlePayAchat(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            checkBox.IsChecked = true;
            PayModel selectedItem = itemsPayAchat.SelectedItem as PayModel;
            if (selectedItem != null)
            {
                deleteList.Add(selectedItem);
                this.itemSelectionQte = "";
                this.selectIndex = itemsPayAchat.SelectedIndex;

                for (var i = 0; i < deleteList.Count - 1; i++)
                {

                    if (deleteList[i].numero == selectedItem.numero)
                    {
                        deleteList[i] = selectedItem;
                        this.affichePay[itemsPayAchat.SelectedIndex].isItemSelected = true;
                        deleteList.RemoveAt(deleteList.Count - 1);

                    }

                }

            }
        }

        /// <summary>
        /// Removes every deleteList entry whose numero matches the selected row, which unticks that
        /// row for deletion.
        /// </summary>
        private void McCheckBox_UncheckedArticlePayAchat(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            checkBox.IsChecked = false;
            PayModel selectedItem = itemsPayAchat.SelectedItem as PayModel;
            if (selectedItem != null)
            {
                this.itemSelectionQte = "0";
                this.selectIndex = -1;

                for (var i = 0; i < deleteList.Count; i++)
                {


                    // Because the entries are distinct, this equals i.
                    int index = deleteList.IndexOf(deleteList[i]);

                    if (deleteList[i].numero == selectedItem.numero)
                    {
                        deleteList.RemoveAt(index);
                        this.affichePay[itemsPayAchat.SelectedIndex].isItemSelected = false;
                    }

                }

            }
        }

        /// <summary>
        /// NouveauCompte gets both combos and the account class 451, and runs modally. After it
        /// closes, the local list is reread from the combo so indexes match, and the supplier is
        /// synced to the selected index.
        /// </summary>
        private void btnAjouterCompteClick(object sender, RoutedEventArgs e)
        {
            new NouveauCompte(451, MainWindow.NomUtilisateur, comboCompte, comboFournisseur).ShowDialog();
            // NouveauCompte gives both combos a new list holding the new supplier, selected.
            listCompteFournisseur = (List<CompteModel>)comboCompte.ItemsSource;
            setSelectedCompteFournisseur(comboCompte.SelectedIndex);
        }

        /// <summary>
        /// Either combo's change goes through setSelectedCompteFournisseur, which moves the other
        /// combo to the same index so both show the same supplier.
        /// </summary>
        private void comboSelectedCompteChanged(object sender, SelectionChangedEventArgs e){
            var cb = sender as ComboBox;
            this.select = cb.SelectedIndex;
            setSelectedCompteFournisseur(select);
        }

        private void comboFournisseurChanged(object sender, SelectionChangedEventArgs e){
            var cb = sender as ComboBox;
            this.select = cb.SelectedIndex;
            setSelectedCompteFournisseur(select);
        }

        /// <summary>
        /// An index of -1 (no selection) or one beyond the list leaves the current supplier
        /// unchanged.
        /// </summary>
        private void setSelectedCompteFournisseur(int select){
            comboCompte.SelectedIndex = select;
            comboFournisseur.SelectedIndex = select;
            if (select<listCompteFournisseur.Count && select > -1){
                compteFournisseur = listCompteFournisseur[select].NumCompte;
                designationFournisseur = listCompteFournisseur[select].DesignationCompte;
            }

        }

        /// <summary>
        /// On each change, looks up the text as a barcode. When the result carries a non-null
        /// BarCode, it appends a row with quantity 1 and clears the box. Each scan adds its own
        /// row; unlike clicks, scans are not merged by designation.
        /// </summary>
        private void clickSearchBarCodeAchat(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
           
            if (txt.Text != "")
            {
                var stockModel = db.SearChCodeBar(txt.Text.ToString().Trim());
                PayModel model = new PayModel();
                if (db.SearChCodeBar(txt.Text.ToString().Trim()).BarCode != null){
                    model.BarCode = stockModel.BarCode;
                    model.codeArticle = stockModel.CodeArticle;
                    model.designation = stockModel.DesegnationArticle;
                    model.isItemSelected = false;
                    model.numero = affichePay.Count + 1;
                    model.PrixAchat = stockModel.PrixAchat;
                    model.PrixVente = stockModel.PrixVente;
                    model.Qte = 1;
                    model.sousTotal = stockModel.PrixVente;
                    model.sousTotalAchat = stockModel.PrixAchat;
                    this.affichePay.Add(model);
                    itemsPayAchat.Items.Clear();
                    foreach (var item in affichePay){
                        itemsPayAchat.Items.Add(item);
                        TotalValue(affichePay);
                    }
                    // Clearing the box raises this handler again with empty text, which does
                    // nothing, so the next scan starts fresh.
                    txtRechercheBarCodeAchat.Text = "";
                    stockModel = null;
                    model = null;
                }

            }
        }
    }
}
