/*
 * Lists the balance of each account in group 671 for a date range, with a total and a text filter
 * on the account name. The constructor sets both date pickers to today, stores the range as
 * yyyy-MM-dd text and loads the list. The date handler stores a new range and reloads. Loading and
 * filtering clear and refill itemsSoldeClient and listSolde together in the same order, so
 * DoubleClickClient can turn the selected row index into an account and open ReleverView for it
 * over the stored range.
 */
using Kp_ShopLibrary.tComptes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Kp_Shop.RapportViews
{
    public partial class ClientView : System.Windows.Window
    {
        List<CompteModel> listStockArticle = new List<CompteModel>();
        CompteDataAccess dbSolde = new CompteDataAccess();
        /// <summary>
        /// Rows now shown in itemsSoldeClient, kept in grid order for index lookups on
        /// double-click.
        /// </summary>
        List<CompteModel> listSolde = new List<CompteModel>();

        int groupeCompte = 671;
        /// <summary>
        /// Stored range as year-month-day text; search and double-click use it rather than the
        /// pickers' current values.
        /// </summary>
        string date_debut = "", date_fin = "";
        public ClientView()
        {
            InitializeComponent();
            DP2.SelectedDate = DateTime.Today;
            DP1.SelectedDate = DateTime.Today;
            this.itemsSoldeClient.Items.Clear();
            date_debut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            date_fin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            ShowSoldeClient(groupeCompte, date_debut, date_fin);
        }

      
        /// <summary>
        /// Every keystroke refetches the list for the stored range, then keeps rows whose
        /// DesignationCompte contains the typed text. Contains is case-sensitive, so "Ab" matches
        /// "Abc" but not "abc". An empty box restores every row, and the total keeps the value of
        /// the last full load.
        /// </summary>
        private void ClickSearchClient(object sender, TextChangedEventArgs e)
        {
            TextBox item = sender as TextBox;
            List<CompteModel> list = dbSolde.ListeSoldeSelonGroupeCompte(groupeCompte, date_debut, date_fin);
            if (item.Text != "")
            {
                this.itemsSoldeClient.Items.Clear();
                listSolde.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].DesignationCompte.Contains(item.Text))
                    {
                        itemsSoldeClient.Items.Add(list[i]);
                        listSolde.Add(list[i]);
                    }
                }

            }
            else
            {
                this.itemsSoldeClient.Items.Clear();
                listSolde.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    itemsSoldeClient.Items.Add(list[i]);
                    listSolde.Add(list[i]);
                }

            }
        }
        private void btnChoixEcartDate(object sender, RoutedEventArgs e)
        {
            // A cleared picker has no date: the range shown stays as it is.
            if (DP1.Text == "" || DP2.Text == "")
                return;
            this.itemsSoldeClient.Items.Clear();
           
            date_debut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            date_fin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            ShowSoldeClient(groupeCompte, date_debut, date_fin);
        }
        private void printBtnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Not yet ready");
        }

        public void ShowSoldeClient(int groupeCompte, string date1, string date2)
        {
            this.itemsSoldeClient.Items.Clear();
            listSolde.Clear();
            List<CompteModel> list = dbSolde.ListeSoldeSelonGroupeCompte(groupeCompte, date1, date2);
            // A null result leaves the grid and listSolde empty.
            if (list != null)
            {
                foreach (CompteModel item in list)
                {
                    itemsSoldeClient.Items.Add(item);
                    listSolde.Add(item);
                }

            }
            SetTotaSolde(list);
        }

        private void DoubleClickClient(object sender, MouseButtonEventArgs e)
        {
            // Runs only when a row is selected and its index exists in listSolde; SelectedIndex is
            // -1 with no selection.
            if (listSolde.Count > 0 && itemsSoldeClient.SelectedIndex >= 0 && itemsSoldeClient.SelectedIndex < listSolde.Count)
            {
                new Kp_Shop.RapportViews.ReleverView(listSolde[itemsSoldeClient.SelectedIndex].NumCompte,date_debut,date_fin, listSolde[itemsSoldeClient.SelectedIndex].DesignationCompte).ShowDialog();

            }

        }

      
        /// <summary>
        /// The total is shown as "$ " plus the sum of Solde. For example, 40 and -15.5 display "$
        /// 24.5", and a range with no account "$ 0".
        /// </summary>
        private void SetTotaSolde(List<CompteModel> mvt)
        {
            double solde = 0;
            for (var i = 0; i < mvt.Count; i++)
            {
                solde += Convert.ToDouble(mvt[i].Solde);
            }
            txtTotalSolde.Text = "$ " + solde.ToString();
        }
    }
}
