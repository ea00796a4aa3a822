/*
 * Lists the balance of each account in group 521 for a date range, with a total and a text filter
 * on the account name. The constructor sets both date pickers to today, stores the range as
 * yyyy-MM-dd text and loads the list. The date handler stores a new range and reloads. Each load
 * or filter clears and refills both the grid and listSolde in the same order, so a double-click
 * can map the selected row index back to an account and open ReleverView for it over the same
 * stored range.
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
    public partial class AdminView : System.Windows.Window
    {

        List<CompteModel> listStockArticle = new List<CompteModel>();
        CompteDataAccess dbSolde = new CompteDataAccess();
        /// <summary>
        /// Holds the rows now shown in itemsSoldeAdmin, in grid order; DoubleClickAdmin reads it by
        /// the grid's SelectedIndex.
        /// </summary>
        List<CompteModel> listSolde = new List<CompteModel>();
      
        int groupeCompte = 521;
        /// <summary>
        /// Current range as year-month-day text; the search and double-click handlers reuse it
        /// instead of reading the pickers.
        /// </summary>
        string date_debut = "", date_fin = "";
        public AdminView()
        {
            InitializeComponent();
            DP2.SelectedDate = DateTime.Today;
            DP1.SelectedDate = DateTime.Today;
            this.itemsSoldeAdmin.Items.Clear();
            date_debut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            date_fin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            ShowSoldeAdmin(groupeCompte,date_debut,date_fin);
        }
      
        /// <summary>
        /// Refetches the whole list for the stored range on every text change and keeps rows whose
        /// DesignationCompte contains the typed text, which is a case-sensitive ordinal match; an
        /// empty box shows every row again. The total keeps the value the last full load set.
        /// </summary>
        private void ClickSearchAdmin(object sender, TextChangedEventArgs e)
        {
            TextBox item = sender as TextBox;
            List<CompteModel> list = dbSolde.ListeSoldeSelonGroupeCompte(groupeCompte, date_debut, date_fin);
            if (item.Text != "")
            {
                this.itemsSoldeAdmin.Items.Clear();
                listSolde.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].DesignationCompte.Contains(item.Text))
                    {
                        itemsSoldeAdmin.Items.Add(list[i]);
                        listSolde.Add(list[i]);
                    }
                }

            }
            else
            {
                this.itemsSoldeAdmin.Items.Clear();
                listSolde.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    itemsSoldeAdmin.Items.Add(list[i]);
                    listSolde.Add(list[i]);
                }

            }
        }
        private void btnChoixEcartDate(object sender, RoutedEventArgs e)
        {
            // A cleared picker has no date: the range shown stays as it is.
            if (DP1.Text == "" || DP2.Text == "")
                return;
            this.itemsSoldeAdmin.Items.Clear();
          
            date_debut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            date_fin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            ShowSoldeAdmin(groupeCompte, date_debut, date_fin);
        }
        private void printBtnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Not yet ready");
        }
        /// <summary>
        /// The groupeCompte parameter hides the field of the same name, and the total is computed
        /// from the fetched list.
        /// </summary>
        public void ShowSoldeAdmin(int groupeCompte,string date1,string date2)
        {
            this.itemsSoldeAdmin.Items.Clear();
            listSolde.Clear();
            List<CompteModel> list = dbSolde.ListeSoldeSelonGroupeCompte(groupeCompte, date1, date2);

            foreach (CompteModel item in list)
            {
                itemsSoldeAdmin.Items.Add(item);
                listSolde.Add(item);
            }
            SetTotaSolde(list);
        }

        /// <summary>
        /// SelectedIndex is -1 when no row is selected, so the guard returns then.
        /// </summary>
        private void DoubleClickAdmin(object sender, MouseButtonEventArgs e)
        {
            if (itemsSoldeAdmin.SelectedIndex < 0 || itemsSoldeAdmin.SelectedIndex >= listSolde.Count)
            {
                return;
            }

            new Kp_Shop.RapportViews.ReleverView(listSolde[itemsSoldeAdmin.SelectedIndex].NumCompte,date_debut,date_fin, listSolde[itemsSoldeAdmin.SelectedIndex].DesignationCompte).ShowDialog();


        }
       
        /// <summary>
        /// The total is shown as "$ " plus the sum of Solde. For example, 12.5 and -2.5 display "$
        /// 10", and a range with no account "$ 0".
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
