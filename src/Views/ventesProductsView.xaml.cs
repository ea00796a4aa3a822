/*
 * Runs a sales screen. The stock list fills from StockDataAccess, and clicking an article or
 * typing its barcode adds a row to affichePay, which itemsPayVente shows in the same order.
 * Quantities change through the + and - buttons or through an on-screen keypad whose digits go
 * wherever selectIndex points. Typing in the dollar or franc cash box shows the change due against
 * the total, and ticked rows collect in deleteList for removal. The Payer button writes one
 * operation, then a stock movement and an accounting entry for each row, using the accounts held
 * in the payment model. The print button hands the same rows to a print window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Kp_ShopLibrary.Comptabilite;
using Kp_ShopLibrary.tOperations;
using Kp_ShopLibrary.tMvtStocks;
using Kp_ShopLibrary.tStocks;
using Kp_ShopLibrary;

namespace Kp_Shop.Views
{
    /// <summary>
    /// Logique d'interaction pour ventesProductsView.xaml
    /// </summary>
    
    public partial class ventesProductsView : UserControl, updateChecked
    {
        //CALL THE DATA ACCESS MODEL 
        OperationDataAccessLayer operation = new OperationDataAccessLayer();
        /// <summary>
        /// Data access for stock movements; EffectuerVenter adds one movement per sold row.
        /// </summary>
        MvtStockDataAccess mvt = new MvtStockDataAccess();
        /// <summary>
        /// Stock lookups: the full sale list, and a single article found by barcode.
        /// </summary>
        StockDataAccess db = new StockDataAccess();

        //STATIC COMPTE PRINCIPALE
        public static int comptePrincipale = 571001;

        //COLLECTION OF MODEL
        List<PayModel> deleteList = new List<PayModel>();
        /// <summary>
        /// Rows of the current sale. itemsPayVente is rebuilt from this list in the same order, so
        /// a SelectedIndex of the list control is used directly as an index here. A row's numero is
        /// set to its index plus one when it is added, and rows are renumbered when one is removed.
        /// </summary>
        List<PayModel> affichePay = new List<PayModel>();
        /// <summary>
        /// Stock snapshot loaded by ShowListArticleVente; the search handler reads a fresh list
        /// instead.
        /// </summary>
        List<StockModel> list = new List<StockModel>();
        /// <summary>
        /// Row last handed to the special-client price window; modelPay returns it.
        /// </summary>
        PayModel payModel = new PayModel();


        /// <summary>
        /// Digits typed on the keypad for the targeted row. A tick resets it to empty, so the first
        /// digit starts a new quantity.
        /// </summary>
        public string itemSelectionQte = "";
        /// <summary>
        /// Tells the keypad where its digits go. -3 means the dollar cash box, -4 means the franc
        /// cash box, and 0 or more is the row index whose quantity is typed. -1 (after an uncheck,
        /// or once that row is deleted, cancelled or paid) and the starting -2 make btnNumOnly do
        /// nothing.
        /// </summary>
        public int selectIndex = -2;
        /// <summary>
        /// Today's date as year-month-day text, set once when the view is built.
        /// </summary>
        string strDate;
        /// <summary>
        /// 1 when the special-client radio button was last chosen, 0 for all clients. Only 1 lets a
        /// double-click open the price window.
        /// </summary>
        int categorieClient;

        /// <summary>
        /// Payment settings (accounts, designations, label) read by EffectuerVenter and passed to
        /// the print window; it starts as a cash sale.
        /// </summary>
        ManiereDePayerModel model = new ManiereDePayerModel();


        /// <summary>
        /// Loads the stock list. For the Admin level it shows the client-category radio buttons and
        /// enables the credit choice; other users see the list label instead. The payment model is
        /// then preset to the same cash values that getSelectedModePayement sets when cash is
        /// chosen.
        /// </summary>
        public ventesProductsView()
        {
            InitializeComponent();
            ShowListArticleVente();
            DateTime saveNow = DateTime.Now;
            strDate = saveNow.ToString("yyyy-MM-dd");

            if (MainWindow.NiveauUtilisateur == "Admin")
            {
                cmbBoxCredit.IsEnabled = true;
                stpRadioClient.Visibility = Visibility.Visible;
                txtListeLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                stpRadioClient.Visibility = Visibility.Hidden;
                txtListeLabel.Visibility = Visibility.Visible;
            }

            model.NumeroCompteDebit = comptePrincipale;
            model.NumeroCompteCredit = MainWindow.CompteUtilisateur;
            model.DesignationCompteCreditSortie = MainWindow.NomUtilisateur;
            model.DesignationCompteDebitEntree = "BUNIA PRINCIPALE";
            model.Libelle = "Vente en cash";
       }

        /// <summary>
        /// Refills the stock list control from a fresh database read, so the control and the list
        /// field hold the same items.
        /// </summary>
        private void ShowListArticleVente()
        {
            itemsListViewAffiche.Items.Clear();
            list = db.listStockVente();
            foreach (StockModel item in list)
                itemsListViewAffiche.Items.Add(item);
        }

        /// <summary>
        /// Runs on each keystroke and reads the stock again from the database. The match uses
        /// string.Contains, so it is case-sensitive: typing "sac" does not show "Sac rouge". An
        /// empty box shows every article.
        /// </summary>
        private void clickSearchArticleVente(object sender, TextChangedEventArgs e)
        {
            TextBox txtbox = sender as TextBox;
            List<StockModel> listStock = db.listStockVente();
            if (txtbox.Text != "")
            {
                itemsListViewAffiche.Items.Clear();
                for (var i = 0; i < listStock.Count; i++)
                {
                    if (listStock[i].DesegnationArticle.Contains(txtbox.Text))
                        itemsListViewAffiche.Items.Add(listStock[i]);
                }
            }
            else
            {
                itemsListViewAffiche.Items.Clear();
                for (var i = 0; i < listStock.Count; i++)
                    itemsListViewAffiche.Items.Add(listStock[i]);
            }
        }

        /// <summary>
        /// Ticking a row adds it to deleteList, marks it selected and points the keypad at it with
        /// an empty quantity buffer.
        /// </summary>
        private void McCheckBox_checkedArticlePayVente(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (sender as CheckBox);
            checkBox.IsChecked = true;

            PayModel modelPay = itemsPayVente.SelectedItem as PayModel;
            if (modelPay != null)
            {
                deleteList.Add(modelPay);
                modelPay.isItemSelected = true;
                itemSelectionQte = "";
                selectIndex = itemsPayVente.SelectedIndex;
                // The loop stops before the entry just added. If an earlier entry has the same
                // numero, that slot takes the row and the new last entry is dropped, so ticking
                // row 2 twice leaves one entry for it.
                for(var i = 0; i < deleteList.Count - 1; i++)
                {
                    if (deleteList[i].numero == modelPay.numero)
                    {
                        deleteList[i] = modelPay;
                        affichePay[this.itemsPayVente.SelectedIndex].isItemSelected = true;
                        deleteList.RemoveAt(deleteList.Count-1);
                    }

                }
            }

        }
        
        /// <summary>
        /// Unticking removes the row's entry from deleteList by numero, clears its flag and stops
        /// the keypad from targeting any row.
        /// </summary>
        private void McCheckBox_UncheckedArticlePayVente(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (sender as CheckBox);
            checkBox.IsChecked = false;
            PayModel modelPay = this.itemsPayVente.SelectedItem as PayModel;
            if (modelPay != null)
            {
                itemSelectionQte = "0";
                selectIndex = -1;
                int index;
                for (var i = 0; i < deleteList.Count; i++)
                {
                    // IndexOf finds the first entry that is this same object, which is position i
                    // when each row appears once.
                    index = deleteList.IndexOf(deleteList[i]);
                    if (deleteList[i].numero == modelPay.numero)
                    {
                        deleteList.RemoveAt(index);
                        affichePay[this.itemsPayVente.SelectedIndex].isItemSelected = false;
                    }
                }
            }

        }

        /// <summary>
        /// Turns the clicked stock article's prices into doubles and adds the article to the sale.
        /// </summary>
        private void ClickSelectArticle(object sender, MouseButtonEventArgs e)
        {
            StockModel stockModel = itemsListViewAffiche.SelectedItem as StockModel;
            if (stockModel != null)
            {
                string designation = stockModel.DesegnationArticle;
                Double prixAchat = Convert.ToDouble(stockModel.PrixAchat);
                Double prixVente = Convert.ToDouble(stockModel.PrixVente);
                string codeArticle = stockModel.CodeArticle;
                AjouterElementVente(designation, prixAchat, prixVente, codeArticle);
            }
        }

        /// <summary>
        /// Adds one unit of the article as a new row. If an earlier row has the same designation,
        /// the unit is merged into that row instead. The first row gets numero 1 and later ones get
        /// Count + 1.
        /// </summary>
        private void AjouterElementVente(string designation, double prixAchat, double prixVente, string codeArticle)
        {
            if (affichePay.Count == 0)
            {
                PayModel modelArticlePay = new PayModel();
                modelArticlePay.designation = designation;
                modelArticlePay.PrixAchat = prixAchat;
                modelArticlePay.PrixVente = prixVente;
                modelArticlePay.codeArticle = codeArticle;
                modelArticlePay.Qte = 1;
                modelArticlePay.numero = 1;
                modelArticlePay.sousTotal = prixVente;
                modelArticlePay.sousTotalAchat = prixAchat;
                modelArticlePay.isItemSelected = false;
                affichePay.Add(modelArticlePay);
                itemsPayVente.Items.Add(modelArticlePay);
                TotalValue(affichePay);
            }
            else
            {
                PayModel modelArticlePay = new PayModel();
                modelArticlePay.designation = designation;
                modelArticlePay.PrixAchat = prixAchat;
                modelArticlePay.PrixVente = prixVente;
                modelArticlePay.codeArticle = codeArticle;
                modelArticlePay.Qte = 1;
                modelArticlePay.numero = affichePay.Count + 1;
                modelArticlePay.sousTotal = prixVente;
                modelArticlePay.sousTotalAchat = prixAchat;
                modelArticlePay.isItemSelected = false;

                affichePay.Add(modelArticlePay);
                itemsPayVente.Items.Add(modelArticlePay);
                TotalValue(affichePay);

                // The merge check compares designations, not article codes. Example: rows [A qty
                // 1] and A clicked again gives [A, A]. At i = 0 the names match, so row A becomes
                // qty 2 with subtotals PrixVente * 2 and PrixAchat * 2, the new row is removed and
                // the list is redrawn from affichePay.
                for (var i = 0; i < affichePay.Count - 1; i++)
                {
                    if (affichePay[i].designation.Equals(affichePay[affichePay.Count - 1].designation))
                    {
                        itemsPayVente.Items.Clear();
                        affichePay[i].Qte = affichePay[i].Qte + 1;
                        affichePay[i].sousTotal = affichePay[i].PrixVente * affichePay[i].Qte;
                        affichePay[i].sousTotalAchat = affichePay[i].PrixAchat * affichePay[i].Qte;
                        affichePay.RemoveAt(affichePay.Count - 1);

                        foreach (PayModel item in affichePay)
                        {
                            itemsPayVente.Items.Add(item);
                            TotalValue(affichePay);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks the typed text up as a barcode on every change. A hit adds a new row of one unit,
        /// without merging it into an existing row of the same article, then redraws the list and
        /// empties the box. Emptying the box raises this handler again with empty text, which does
        /// nothing.
        /// </summary>
        private void ClickSearchArticleAfficherVente(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox.Text != "")
            {
                StockModel stockModel = db.SearChCodeBar(textbox.Text.ToString().Trim());
                PayModel modelArticlePay = new PayModel();
                // A row is added only when the lookup returns an article whose BarCode is set.
                if ((db.SearChCodeBar(textbox.Text.ToString().Trim())).BarCode != null)
                {
                    modelArticlePay.BarCode = stockModel.BarCode;
                    modelArticlePay.codeArticle = stockModel.CodeArticle;
                    modelArticlePay.designation = stockModel.DesegnationArticle;
                    modelArticlePay.isItemSelected = false;
                    modelArticlePay.numero = affichePay.Count + 1;
                    modelArticlePay.PrixAchat = stockModel.PrixAchat;
                    modelArticlePay.PrixVente = stockModel.PrixVente;
                    modelArticlePay.Qte = 1;
                    modelArticlePay.sousTotal = stockModel.PrixVente;
                    modelArticlePay.sousTotalAchat = stockModel.PrixAchat;

                    affichePay.Add(modelArticlePay);
                    // The list control is cleared and refilled from affichePay, so the new row
                    // shows last.
                    itemsPayVente.Items.Clear();
                    foreach (PayModel item in affichePay)
                    {
                        itemsPayVente.Items.Add(item);
                        TotalValue(affichePay);
                    }
                    txtRechercheAchat.Text = "";
                    stockModel = null;
                    modelArticlePay = null;
                }
            }
        }

        /// <summary>
        /// Empties the whole sale, forgets the ticked rows and shows zero totals. The keypad no
        /// longer targets a row.
        /// </summary>
        private void ClickResetVenteArticle(object sender, RoutedEventArgs e)
        {
            affichePay.Clear();
            deleteList.Clear();
            if (selectIndex > -1)
                selectIndex = -1;
            this.itemsPayVente.Items.Clear();
            TotalValue(affichePay);
        }
        /// <summary>
        /// Removes every ticked row from the sale, renumbers the rows after each one and redraws
        /// the list.
        /// </summary>
        private void ClickSupprimerVenteArticleSelected(object sender, RoutedEventArgs e)
        {
            this.itemsPayVente.Items.Clear();

            // With nothing ticked, only the redraw below runs.
            if (deleteList.Count > 0)
            {
                for (var x = 0; x < deleteList.Count; x++)
                {
                    // Each ticked row's numero minus one is its index here. Rows in deleteList are
                    // the same objects as in affichePay, so renumbering also updates the ticked
                    // rows still waiting. Example: rows 1 to 5 with 2 and 4 ticked. Removing index
                    // 1 renumbers the following rows to 2, 3 and 4, so the ticked row once
                    // numbered 4 now reads 3, and index 2 removes it.
                    affichePay.RemoveAt(deleteList[x].numero - 1);
                    if (affichePay.Count > deleteList[x].numero - 1)
                    {
                        // Shifts numero down by one for each row that followed the removed one,
                        // keeping numero equal to position plus one.
                        for (var i = deleteList[x].numero - 1; i < affichePay.Count; i++)
                        {
                            affichePay[i].numero = affichePay[i].numero - 1;
                        }
                    }
                }
                TotalValue(affichePay);
                deleteList.Clear();
                // The ticked row the keypad targeted is gone.
                if (selectIndex > -1)
                    selectIndex = -1;
            }

            foreach (PayModel item in affichePay)
                itemsPayVente.Items.Add(item);
        }
        /// <summary>
        /// Quantity goes down by one and never below 0. A row at 0 stays in the sale with a zero
        /// subtotal. Like +, it acts on the row whose button is pressed, which it selects.
        /// </summary>
        private void clickDiminuerBtnQte(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is its row, so selecting it makes SelectedIndex the index
            // of that row in affichePay. Example: a row at PrixVente 3.5 and qty 2 drops to qty 1
            // with a subtotal of 3.5.
            itemsPayVente.SelectedItem = (sender as Button).DataContext;
            if (affichePay[itemsPayVente.SelectedIndex].Qte >= 1)
            {
                affichePay[itemsPayVente.SelectedIndex].Qte -= 1;
                affichePay[itemsPayVente.SelectedIndex].sousTotal = affichePay[itemsPayVente.SelectedIndex].PrixVente * affichePay[itemsPayVente.SelectedIndex].Qte;
                affichePay[itemsPayVente.SelectedIndex].sousTotalAchat = affichePay[itemsPayVente.SelectedIndex].PrixAchat * affichePay[itemsPayVente.SelectedIndex].Qte;
                PayModel payModel = affichePay[itemsPayVente.SelectedIndex];

                // Putting the row back and refreshing the list control makes it redraw the new
                // quantity and subtotals.
                itemsPayVente.Items[itemsPayVente.SelectedIndex] = payModel;
                itemsPayVente.Items.Refresh();
                TotalValue(affichePay);
            }
        }

        /// <summary>
        /// Adds one unit to the row whose + button was pressed, with no upper limit. It recomputes
        /// both subtotals and the totals the same way as the - button.
        /// </summary>
        private void clickAjouterBtnQte(object sender, RoutedEventArgs e)
        {
            itemsPayVente.SelectedItem = (sender as Button).DataContext;
            affichePay[itemsPayVente.SelectedIndex].Qte += 1;
            affichePay[itemsPayVente.SelectedIndex].sousTotal = affichePay[itemsPayVente.SelectedIndex].PrixVente * affichePay[itemsPayVente.SelectedIndex].Qte;
            affichePay[itemsPayVente.SelectedIndex].sousTotalAchat = affichePay[itemsPayVente.SelectedIndex].PrixAchat * affichePay[itemsPayVente.SelectedIndex].Qte;
            PayModel payModel = affichePay[itemsPayVente.SelectedIndex];

            itemsPayVente.Items[itemsPayVente.SelectedIndex] = payModel;
            itemsPayVente.Items.Refresh();
            TotalValue(affichePay);
        }

        /// <summary>
        /// Shows the sale total in dollars and in francs, the franc figure being the dollar total
        /// times 2000, both formatted with the current culture. Example: subtotals 3.5 and 10 give
        /// "$ 13.5" and "27000 Fc".
        /// </summary>
        private void TotalValue(List<PayModel> list)
        {
            double total = 0;
            // With no rows shown the loop below writes nothing, so the zero totals are written
            // here.
            if (itemsPayVente.Items.Count == 0)
            {
                txtTotalDollars.Text = "$ " + Convert.ToString(total);
                txtTotalFranc.Text = Convert.ToString(total * 2000) + " Fc";
            }
            // The boxes are rewritten on each row; after the last row they hold the full sum.
            foreach (var item in list)
            {
                total += item.sousTotal;
                txtTotalDollars.Text = "$ " + Convert.ToString(total);
                txtTotalFranc.Text = Convert.ToString(total * 2000) + " Fc";
            }
        }

        /// <summary>
        /// Any change to the dollar cash box points the keypad at that box, including changes made
        /// by the keypad or by this handler. The difference is the cash minus the sale total: cash
        /// "20" against a total of 13.5 shows "$ 6.5".
        /// </summary>
        private void txtDollarsCashChanged(object sender, TextChangedEventArgs e)
        {
            selectIndex = -3;
            // Accepts digits with an optional single decimal part, such as "05" or "12.5". Text
            // such as "12." or "1,5" fails and leaves the difference as it was.
            var regex = new Regex(@"^[0-9]+(\.[0-9]+)?$");
            TextBox txtBox = sender as TextBox;
            if (txtBox.Text != "" && txtBox.Text != null)
            {
                // Only amounts above 0 update the difference, whole or with the keypad's point such
                // as "12.5", which is read as a decimal point whatever the culture.
                if (regex.IsMatch(txtBox.Text) && Convert.ToDouble(txtBox.Text, CultureInfo.InvariantCulture) > 0)
                {
                    double total = 0;
                    foreach (var item in affichePay)
                    {
                        total += item.sousTotal;
                        // This is written inside the loop, so with no rows in the sale the
                        // difference is not updated.
                        txtDifference.Text = "$ " + Convert.ToString(Convert.ToDouble(txtDollarsCash.Text, CultureInfo.InvariantCulture) - (total));
                    }
                }
            }
            else
            {
                // An emptied box is set back to "0", and that change runs this handler again.
                // There "0" matches the pattern but is not above 0, so the difference stays at
                // "0".
                if (txtBox.Text == "")
                {
                    txtDollarsCash.Text = "0";
                    txtDifference.Text = "0";
                    return;
                }
                txtDifference.Text = "0";
            }
        }
        /// <summary>
        /// Works like the dollar box but for francs: it points the keypad at -4 and compares
        /// against the total times 2000. Example: 30000 against a total of 13.5 shows "3000 Fc".
        /// </summary>
        private void txtFrancsCashChanged(object sender, TextChangedEventArgs e)
        {
            selectIndex = -4;
            var regex = new Regex(@"^[0-9]+(\.[0-9]+)?$");
            TextBox txtBox = sender as TextBox;
            if (txtBox.Text != "")
            {
                if (regex.IsMatch(txtBox.Text) && Convert.ToDouble(txtBox.Text, CultureInfo.InvariantCulture) > 0)
                {
                    double total = 0;
                    foreach (var item in affichePay)
                    {
                        total += item.sousTotal;
                        txtDifference.Text = Convert.ToString(Convert.ToDouble(txtFrancsCash.Text, CultureInfo.InvariantCulture) - (total * 2000)) + " Fc";
                    }
                }
            }
            else
            {
                if (txtBox.Text == "")
                {
                    txtFrancsCash.Text = "0";
                    txtDifference.Text = "0";
                    return;
                }
                txtDifference.Text = "0";
            }

        }

        /// <summary>
        /// Routes a keypad button by its Content text (".", "c" or a digit) to the box or row that
        /// selectIndex names.
        /// </summary>
        private void btnNumOnly(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            if (selectIndex == -3)
            {
                // An empty box takes the button's text as it is. After a clear or an emptied box
                // the text is "0", so a digit appends: "0" then "5" gives "05", which reads as 5.
                if (txtDollarsCash.Text == "")
                {
                    txtDollarsCash.Text = button.Content.ToString();
                    return;
                }
                else if (button.Content.ToString() == ".")
                {
                    // A second decimal point is ignored.
                    if (!(txtDollarsCash.Text.Contains(".")))
                        txtDollarsCash.Text = txtDollarsCash.Text + button.Content.ToString();
                }
                else if (button.Content.ToString() == "c")
                {
                    // Clearing sets both the cash box and the difference to "0".
                    txtDollarsCash.Text = "0";
                    txtDifference.Text = "0";
                    return;
                }
                else
                {
                    if (txtDollarsCash.Text != "")
                        txtDollarsCash.Text = txtDollarsCash.Text + button.Content.ToString();
                    return;
                }
            }
            else if (selectIndex == -4)
            {
                if (txtFrancsCash.Text == "")
                {
                    txtFrancsCash.Text = button.Content.ToString();
                    return;
                }
                else if (button.Content.ToString() == ".")
                {
                    if (!(txtFrancsCash.Text.Contains(".")))
                        txtFrancsCash.Text = txtFrancsCash.Text + button.Content.ToString();
                }
                else if (button.Content.ToString() == "c")
                {
                    txtFrancsCash.Text = "0";
                    txtDifference.Text = "0";
                    return;
                }
                else
                {
                    if (txtFrancsCash.Text != "")
                        txtFrancsCash.Text = txtFrancsCash.Text + button.Content.ToString();
                    return;
                }
            }
            else if (selectIndex > -1)
            {
                // An empty buffer means the row was just ticked. Here "." is ignored, "c" sets the
                // quantity to 0 and a digit starts the new quantity.
                if (itemSelectionQte == "")
                {
                    if (button.Content.ToString() == ".")
                    {
                        return;
                    }
                    else if (button.Content.ToString() != "c")
                    {
                        // The first digit replaces the quantity rather than adding to it, so a row
                        // at qty 5 given "2" becomes qty 2.
                        itemSelectionQte = button.Content.ToString();
                        affichePay[selectIndex].Qte = Convert.ToInt32(itemSelectionQte);
                        affichePay[selectIndex].sousTotal = affichePay[selectIndex].PrixVente * affichePay[selectIndex].Qte;
                        affichePay[selectIndex].sousTotalAchat = affichePay[selectIndex].PrixAchat * affichePay[selectIndex].Qte;
                        PayModel payModel = affichePay[selectIndex];
                        itemsPayVente.Items[selectIndex] = payModel;
                        this.refresh();
                        return;
                    }
                    else
                    {
                        affichePay[selectIndex].Qte = 0;
                        affichePay[selectIndex].sousTotal = affichePay[selectIndex].PrixVente * affichePay[selectIndex].Qte;
                        affichePay[selectIndex].sousTotalAchat = affichePay[selectIndex].PrixAchat * affichePay[selectIndex].Qte;
                        PayModel payModel = affichePay[selectIndex];
                        itemsPayVente.Items[selectIndex] = payModel;
                        this.refresh();
                        return;
                    }
                }
                else
                {
                    if (button.Content.ToString() == ".")
                    {
                        return;
                    }
                    else
                    {
                        if (button.Content.ToString() == "c")
                        {
                            affichePay[selectIndex].Qte = 0;
                            affichePay[selectIndex].sousTotal = affichePay[selectIndex].PrixVente * affichePay[selectIndex].Qte;
                            affichePay[selectIndex].sousTotalAchat = affichePay[selectIndex].PrixAchat * affichePay[selectIndex].Qte;
                            PayModel payModel = affichePay[selectIndex];
                            itemsPayVente.Items[selectIndex] = payModel;
                            this.refresh();
                            return;
                        }
                        else
                        {
                            if (itemSelectionQte != "")
                            {
                                // Later digits append to the buffer, and the whole buffer is read
                                // as the quantity. Example: "1" then "2" gives 12, so at PrixVente
                                // 2.5 the subtotal becomes 30.
                                itemSelectionQte = itemSelectionQte + button.Content.ToString();
                                affichePay[selectIndex].Qte = Convert.ToInt32(itemSelectionQte);
                                affichePay[selectIndex].sousTotal = affichePay[selectIndex].PrixVente * affichePay[selectIndex].Qte;
                                affichePay[selectIndex].sousTotalAchat = affichePay[selectIndex].PrixAchat * affichePay[selectIndex].Qte;

                                PayModel payModel = affichePay[selectIndex];

                                itemsPayVente.Items[selectIndex] = payModel;
                                this.refresh();
                            }
                        }
                    }
                }

             }
        }

        /// <summary>
        /// Rebuilds the list control from affichePay and recomputes the totals after each row. With
        /// no rows, the totals are left as they were.
        /// </summary>
        private void refresh()
        {
            this.itemsPayVente.Items.Clear();
            for (var i = 0; i < affichePay.Count; i++)
            {
                itemsPayVente.Items.Add(affichePay[i]);
                TotalValue(affichePay);
            }
        }
        /// <summary>
        /// Records a sale as one operation, then for each row one stock movement (cost in Sortie,
        /// sale amount in Vente, depot "DP1") and one accounting entry. All of them share the
        /// returned operation number. Afterwards the sale and its ticks are cleared.
        /// </summary>
        private void EffectuerVenter(List<PayModel> listVente)
        {
            // The operation is written first because its returned number ties together every
            // movement and entry written below. The label counts rows, not units: three rows give
            // "Vente en cash de 3 article(s)".
            ComptabiliteDataAcceesModel compta = new ComptabiliteDataAcceesModel();
            OperationModel operationModel = new OperationModel();
            operationModel.Libelle = model.Libelle + " de " + listVente.Count.ToString() + " article(s)";
            operationModel.NomUt = MainWindow.NomUtilisateur;
            operationModel.CodeEtatdeBesoin = "Eb";
            string noOperation = operation.AjouterOperation(operationModel);

            // Rows are written as they stand, so a row at quantity 0 is recorded with zero
            // amounts.
            foreach (var item in listVente)
            {
                MvtStockModel modelMvt = new MvtStockModel();
                modelMvt.CodeArticle = item.codeArticle;
                modelMvt.NumOperation = noOperation;
                modelMvt.QteSortie = item.Qte;
                modelMvt.QteEntree = 0;
                // Sortie carries the cost (PrixAchat times quantity), while SommeVente and Vente
                // carry the sale amount.
                modelMvt.Sortie = item.sousTotalAchat;
                modelMvt.Entree = 0;
                modelMvt.QteSortieVente = item.Qte;
                modelMvt.QteEntreeAchat = 0;
                modelMvt.SommeVente = item.sousTotal;
                modelMvt.SommeAchat = 0;
                modelMvt.Vente = item.sousTotal;
                modelMvt.CodeDepot = "DP1";
                modelMvt.PVentUN = item.PrixVente;
                modelMvt.RefComptabilite = "";
                modelMvt.PR = item.PrixAchat;
                mvt.AjouterMvtStock(modelMvt);

                OperationComptableModel opmode = new OperationComptableModel();
                // Each entry carries the row's sale subtotal between the debit and credit accounts
                // held in the payment model at the time of payment.
                opmode.Montant = item.sousTotal;
                opmode.NumCompteDebitEntree = Convert.ToString(model.NumeroCompteDebit);
                opmode.NumCompteCreditSortie = Convert.ToString(model.NumeroCompteCredit);
                opmode.DesignationCompteCreditSortie = model.DesignationCompteCreditSortie;
                opmode.DesignationCompteDebitEntree = model.DesignationCompteDebitEntree;
                opmode.Qte = item.Qte;
                opmode.Libelle = model.Libelle + " de " + item.designation;
                opmode.NumOperation = noOperation;
                compta.NouveauMvtCompte(opmode);
            }
            // The sale is cleared only after every row has been written.
            System.Windows.MessageBox.Show("Vente bien éffectuée");
            itemsPayVente.Items.Clear();
            affichePay.Clear();
            deleteList.Clear();
            if (selectIndex > -1)
                selectIndex = -1;
            TotalValue(affichePay);
        }
        /// <summary>
        /// Sets the box from the flag of the row it belongs to (its DataContext).
        /// </summary>
        public void update(CheckBox checkBox)
        {
            // Matching is by reference, so only the row object itself counts. A box whose
            // DataContext matches no row keeps its state.
            for (var i = 0; i < affichePay.Count; i++)
            {
                if (affichePay[i] != checkBox.DataContext)
                    continue;
                if (affichePay[i].isItemSelected)
                {
                    checkBox.IsChecked = true;
                }
                else
                {
                    checkBox.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// For cash, restores the constructor's default accounts and label. For credit, only the
        /// label changes, and a ClienCredit window is opened with this same model object. The model
        /// is returned straight after Show.
        /// </summary>
        public ManiereDePayerModel getSelectedModePayement()
        {
            if (cmbBoxCash.IsSelected)
            {
                model.NumeroCompteDebit = comptePrincipale;
                model.NumeroCompteCredit = MainWindow.CompteUtilisateur;
                model.DesignationCompteCreditSortie = MainWindow.NomUtilisateur;
                model.DesignationCompteDebitEntree = "BUNIA PRINCIPALE";
                model.Libelle = "Vente en cash";
            }
            else if (cmbBoxCredit.IsSelected)
            {
                model.Libelle = "Vente en credit";
                ClienCredit clien = new ClienCredit(model);
                clien.Show();
            }
            return model;
        }

        /// <summary>
        /// Ignores changes that leave the combo box with no selected item.
        /// </summary>
        private void cmbPayeChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox.SelectedItem != null)
            {
                model = this.getSelectedModePayement();

            }
        }

        /// <summary>
        /// Shared by the Payer and print buttons, which are told apart by the button's Content
        /// text. With an empty sale, each button shows its own message and stops.
        /// </summary>
        private void ClickImprimer(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (affichePay.Count == 0)
            {
                if (button.Content.ToString() == "Payer")
                {
                    System.Windows.MessageBox.Show("Rien à Payer! ");
                    return;
                }
                System.Windows.MessageBox.Show("Rien à Imprimer! ");
                return;
            }
            if (button.Content.ToString() == "Payer")
            {
                this.EffectuerVenter(affichePay);
                return;
            }

            // The print window receives the rows, the list control, both total boxes and the
            // current payment model.
            PrintShow printView = new PrintShow(affichePay, this.itemsPayVente, this.txtTotalDollars, this.txtTotalFranc,model);
            printView.ShowDialog();
        }

        /// <summary>
        /// Sets the category under which a double-click on a sale row does nothing.
        /// </summary>
        private void radioBtnTousClient(object sender, RoutedEventArgs e)
        {
            categorieClient = 0;
        }
        /// <summary>
        /// Sets the category under which a double-click on a sale row opens the special-client
        /// price window.
        /// </summary>
        private void radioBtnClientSpecial(object sender, RoutedEventArgs e)
        {
            categorieClient = 1;
        }
        /// <summary>
        /// Acts only in the special-client category and with a row selected. The row goes to the
        /// price-change window together with the list control, the rows and the total boxes. The
        /// value from its modelPay() is read right after Show and stored back at the same index.
        /// </summary>
        private void doubleClickCatClient(Object sender, MouseButtonEventArgs e)
        {
            var senderRow = (sender as DataGrid).SelectedIndex;
            if (categorieClient == 1 && senderRow > -1)
            {
                payModel = affichePay[senderRow];
                ModifierPrixPourClientSpecial changePrice = new ModifierPrixPourClientSpecial(payModel, itemsPayVente, affichePay, senderRow, this.txtTotalDollars, this.txtTotalFranc);
                changePrice.Show();
                payModel = changePrice.modelPay();
                affichePay[senderRow] = payModel;
            }
        }

        /// <summary>
        /// Returns the row last handed to the price window, or the new PayModel the field starts
        /// with.
        /// </summary>
        public PayModel modelPay()
        {
            return payModel;
        }

    }
}
