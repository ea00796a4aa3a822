/*
 * Shows the stock movement sheet of one article in one depot over a date range, with stock on hand
 * and value taken from the query. The range starts as today to today, and the date button changes
 * it. Both paths call ShowMvtStockParArticle, which refills the list control and
 * listMvtStockParArticle together and then sets the totals. The search box re-queries the same
 * range and filters rows by article designation without touching the totals.
 */
using Kp_ShopLibrary.tMvtStocks;
using Kp_ShopLibrary.tStocks;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace Kp_Shop.RapportViews
{
    /// <summary>
    /// Interaction logic for StockView.xaml
    /// </summary>
    public partial class StockView : Window
    {
        StockDataAccess db = new StockDataAccess();
        List<StockModel> listStockArticle = new List<StockModel>();
        OperationStockDataAceesLayer dbMvt = new OperationStockDataAceesLayer();
        private List<MvtStockModel> listMvtStockParArticle = new List<MvtStockModel>();
        private string codeArticle = "";
        private string codeDepot = "";
        private string date_debut = "";
        private string date_fin = "";
        public StockView(string codeArticle, string codeDepot)
        {
            InitializeComponent();
            DP2.SelectedDate = DateTime.Today;
            DP1.SelectedDate = DateTime.Today;
            this.codeArticle = codeArticle;
            this.codeDepot = codeDepot;
            this.itemsMvtStockParArticle.Items.Clear();
            // The pickers were just set to today, so reading their text back and reformatting it
            // yields today's date as yyyy-MM-dd for both ends of the range.
            this.date_debut = Convert.ToDateTime(this.DP1.Text).ToString("yyyy-MM-dd");
            this.date_fin = Convert.ToDateTime(this.DP2.Text).ToString("yyyy-MM-dd");
            this.ShowMvtStockParArticle(codeArticle, this.codeDepot, this.date_debut, this.date_fin);
        }
        public void ShowMvtStockParArticle(string CodeArticle, string codeDepot, string date1, string date2)
        {
            itemsMvtStockParArticle.Items.Clear();
            listMvtStockParArticle.Clear();
            List<Kp_ShopLibrary.tMvtStocks.MvtStockModel> listMvtStock = dbMvt.lilsteFicheDeStovk(CodeArticle, codeDepot, date1, date2);
            foreach (Kp_ShopLibrary.tMvtStocks.MvtStockModel mvtStock in listMvtStock)
            {
                itemsMvtStockParArticle.Items.Add(mvtStock);
                listMvtStockParArticle.Add(mvtStock);
            }   
            SetTotaEnstockAndSolde(listMvtStock);
        }

        private void SetTotaEnstockAndSolde(List<MvtStockModel> mvt)
        {
            if (mvt.Count >=1)
            {
                // The totals come from the first row only, not from a sum. With no rows, the
                // labels keep whatever they showed before.
                this.txtTotalEnstock.Text =mvt[0].Enstock.ToString() ?? "";

                this.txtTotalSolde.Text = "$ "+mvt[0].Solde.ToString();
            }
        }
        private void btnChoixEcartDate(object sender, RoutedEventArgs e)
        {
            // A cleared picker has no date: the range shown stays as it is.
            if (this.DP1.Text == "" || this.DP2.Text == "")
                return;
            this.itemsMvtStockParArticle.Items.Clear();
            this.date_debut = Convert.ToDateTime(this.DP1.Text).ToString("yyyy-MM-dd");
            this.date_fin = Convert.ToDateTime(this.DP2.Text).ToString("yyyy-MM-dd");
            this.ShowMvtStockParArticle(this.codeArticle, this.codeDepot, this.date_debut, this.date_fin);
        }

        private void printBtnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Not yet ready");
        }

        private void ClickSearchArticleStock(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            // Each text change runs the query again with the stored range, so the filter works on
            // freshly queried rows rather than on the rows already shown.
            List<MvtStockModel> listToTriger = dbMvt.lilsteFicheDeStovk(this.codeArticle,this.codeDepot, date_debut,date_fin);
            if (textbox.Text != "" )
            {
                itemsMvtStockParArticle.Items.Clear();
                listMvtStockParArticle.Clear();
                for (int i = 0; i < listToTriger.Count; i++)
                {
                    // Contains is an ordinal, case-sensitive substring test, so a lowercase word
                    // does not match an uppercase designation.
                    if (listToTriger[i].DesignationArticle.Contains(textbox.Text))
                    {
                        itemsMvtStockParArticle.Items.Add(listToTriger[i]);
                        listMvtStockParArticle.Add(listToTriger[i]);
                    }
                }
            }
            else
            {
                // An empty box restores every row of the current range.
                itemsMvtStockParArticle.Items.Clear();
                listMvtStockParArticle.Clear();
                for (int i = 0; i < listToTriger.Count; i++)
                {
                   itemsMvtStockParArticle.Items.Add( listToTriger[i]);
                    listMvtStockParArticle.Add(listToTriger[i]);
                }
            }
        }
    }
}
