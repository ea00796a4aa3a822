/*
 * Shows one balance row per account group and, on double-click, opens the detail window for the
 * selected row's group; list mirrors the grid rows so the selected index maps to a BalanceModel.
 */
using Kp_ShopLibrary.Balance;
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
    /// Interaction logic for Balance.xaml
    /// </summary>
    public partial class Balance : Window
    {
        BalanceDataAccesLayer data = new BalanceDataAccesLayer();
        List<BalanceModel> list = new List<BalanceModel>();
        public Balance()
        {
            InitializeComponent();
            showBalance();
        }
        private void showBalance()
        {
            this.itemsBalance.Items.Clear();
            list.Clear();
            // ListeBalanceDeGroupeDeCompte is called twice, once for the null test and once for
            // the loop; a null result leaves the grid empty.
            if (data.ListeBalanceDeGroupeDeCompte() != null)
            {
                foreach (BalanceModel item in data.ListeBalanceDeGroupeDeCompte())
                {
                    itemsBalance.Items.Add(item);
                    list.Add(item);
                }

            }
        }

        private void doubleBalance(object sender, MouseButtonEventArgs e)
        {
            DataGrid item = sender as DataGrid;
            if (item.SelectedIndex < 0 || item.SelectedIndex >= list.Count)
            {
                return;
            }

            // Groups 411, 671, 451 and 521 open their own views, and 571 opens LivreDeCaisseView
            // with 571001; any other group does nothing.
            int groupeCompte= list[item.SelectedIndex].GroupeCompte;
            if (groupeCompte == 411)
            {
                new VendeurView().ShowDialog();
            }else if (groupeCompte == 671)
            {
                new ClientView().ShowDialog();
            }else if (groupeCompte == 451)
            {
                new FournisseurView().ShowDialog();
            }else if (groupeCompte == 521)
            {
                new AdminView().ShowDialog();
            }
            else if (groupeCompte == 571)
            {
                new LivreDeCaisseView(571001).ShowDialog();
            }


        }
    }
}
