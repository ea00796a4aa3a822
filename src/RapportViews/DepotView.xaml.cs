/*
 * Shows the stock moves of one depot at a time: the depot list fills a combo, and the chosen
 * depot's code drives the query that fills the stock grid. list_depot and list_stokParDepot hold
 * the same items in the same order as the combo and the grid, so a selected index from either
 * control reads its model directly. codeDepot keeps the depot last chosen and is reused by the
 * search box and the stock card. The constructor calls setDepot before reading the combo index,
 * since that index only points into list_depot once it is filled.
 */
using Kp_ShopLibrary.tDepots;
using Kp_ShopLibrary.tStocks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Kp_Shop.RapportViews
{
    /// <summary>
    /// Logique d'interaction pour DepotView.xaml
    /// </summary>
    public partial class DepotView : Window
    {
        DepotDataAccess db_depot = new DepotDataAccess();
        List<DepotModel> list_depot = new List<DepotModel>();

        StockDataAccess db_stock = new StockDataAccess();
        List<StockModel> list_stokParDepot = new List<StockModel>();
        /// <summary>
        /// Code of the depot whose moves the grid shows; set in the constructor and on each combo
        /// change.
        /// </summary>
        string codeDepot = "";
        public DepotView()
        {
            InitializeComponent();
            
            setDepot();
            
            // The combo index is used directly as a position in list_depot, which setDepot filled
            // in the same order.
            codeDepot = list_depot[comboDepot.SelectedIndex].CodeDepot;
            setVenteParDepot(list_depot[comboDepot.SelectedIndex].CodeDepot);

        }
        /// <summary>
        /// Refills the combo and list_depot together from listDepot, clearing both first so a
        /// second call does not add each depot twice.
        /// </summary>
        private void setDepot()
        {
            comboDepot.Items.Clear();
            list_depot.Clear();
            foreach (DepotModel item in db_depot.listDepot())
            {
                comboDepot.Items.Add(item);
                list_depot.Add(item);
            }

        }
        /// <summary>
        /// Loads the moves of the given depot into the grid and list_stokParDepot, clearing both
        /// first so grid rows keep matching list indices.
        /// </summary>
        private void setVenteParDepot(string codeDepot)
        {
            itemsStokParDepot.Items.Clear();
            list_stokParDepot.Clear();
            foreach (StockModel item in db_stock.mvtStockParDepot(codeDepot))
            {
                itemsStokParDepot.Items.Add(item);
                list_stokParDepot.Add(item);
            }
        }
        private void printBtnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("No yet ready");
        }
        /// <summary>
        /// Setting SelectedIndex to the value it already holds, then codeDepot and the grid follow
        /// the chosen depot. The range check skips -1 and a depot not yet in list_depot while
        /// setDepot fills the combo.
        /// </summary>
        private void comboDepotChanged(object sender, SelectionChangedEventArgs e)
        {
            var selection = sender as ComboBox;
            comboDepot.SelectedIndex = selection.SelectedIndex;
            var id = selection.SelectedIndex;
            if (id < list_depot.Count && id > -1)
            {
                codeDepot = list_depot[id].CodeDepot;
                setVenteParDepot(codeDepot);
            }
        }

        /// <summary>
        /// Filters the grid by article designation as the search text changes: each move of the
        /// current codeDepot is kept when its DesegnationArticle contains the text, a
        /// case-sensitive match, so "vis" keeps "Tournevis" but not "VIS". An empty box restores
        /// every move of the depot. Both branches clear the grid and list_stokParDepot before
        /// refilling, so indices stay aligned for the double-click.
        /// </summary>
        private void ClickSearchArticleStock(object sender, TextChangedEventArgs e)
        {
            var search = sender as TextBox;
            if (search.Text != "")
            {
                itemsStokParDepot.Items.Clear();
                list_stokParDepot.Clear();
                for (int i = 0; i < db_stock.mvtStockParDepot(codeDepot).Count; i++)
                {
                    if (db_stock.mvtStockParDepot(codeDepot)[i].DesegnationArticle.Contains(search.Text))
                    {
                        itemsStokParDepot.Items.Add(db_stock.mvtStockParDepot(codeDepot)[i]);
                        list_stokParDepot.Add(db_stock.mvtStockParDepot(codeDepot)[i]);
                    }
                }
            }
            else
            {
                itemsStokParDepot.Items.Clear();
                list_stokParDepot.Clear();
                for (int i = 0; i < db_stock.mvtStockParDepot(codeDepot).Count; i++)
                {
                    itemsStokParDepot.Items.Add(db_stock.mvtStockParDepot(codeDepot)[i]);
                    list_stokParDepot.Add(db_stock.mvtStockParDepot(codeDepot)[i]);

                }
            }
        }

        private void doubleClickVoirFicheDeStock(object sender, MouseButtonEventArgs e)
        {
            // SelectedIndex is -1 when no row is selected, and then no card opens.
            var box = sender as DataGrid;
            var id = box.SelectedIndex;
            if (id < 0)
                return;
            var codeArticle = list_stokParDepot[id].CodeArticle;
            // The card opens for the depot the combo shows.
            new StockView(codeArticle,this.codeDepot).ShowDialog();
        }
    }
}
