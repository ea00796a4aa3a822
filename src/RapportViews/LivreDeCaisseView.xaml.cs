/*
 * Shows the cash-book lines of one account over a date range and opens the statement of a line's
 * account on double-click. The account number comes from the constructor argument and is kept in
 * numCompte for later range changes. The range is held as two yyyy-MM-dd strings that the
 * statement window also receives, and listSolde mirrors the grid rows in order.
 */
using Kp_ShopLibrary.tComptes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Kp_Shop.RapportViews
{
    /// <summary>
    /// Logique d'interaction pour LivreDeCaisseView.xaml
    /// </summary>
    public partial class LivreDeCaisseView : Window
    {
        List<CompteModel> listStockArticle = new List<CompteModel>();
        CompteDataAccess dbSolde = new CompteDataAccess();
        List<CompteModel> listSolde = new List<CompteModel>();
        /// <summary>
        /// Replaced by the constructor argument before any query runs.
        /// </summary>
        int numCompte = 571001;
        string date_debut = "", date_fin = "";


        public LivreDeCaisseView(int NumCompte)
        {
            InitializeComponent();
            // The pickers start on today, so the first book covers a single day.
            DP2.SelectedDate = DateTime.Today;
            DP1.SelectedDate = DateTime.Today;
            itemsLivreDeCaisse.Items.Clear();
            numCompte = NumCompte;
            date_debut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            date_fin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            ShowSoldeLivreDeCaisse(NumCompte, date_debut, date_fin);
        }
        
        private void btnChoixEcartDate(object sender, RoutedEventArgs e)
        {
            // A cleared picker has no date: the range shown stays as it is.
            if (DP1.Text == "" || DP2.Text == "")
                return;
            itemsLivreDeCaisse.Items.Clear();
            date_debut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            date_fin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            ShowSoldeLivreDeCaisse(numCompte, date_debut, date_fin);
        }
        private void printBtnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Not yet ready");
        }

        /// <summary>
        /// Clears the grid and listSolde before refilling both from LivreDeCaisse; a null result
        /// leaves them empty.
        /// </summary>
        public void ShowSoldeLivreDeCaisse(int numCompte, string date1, string date2)
        {
            itemsLivreDeCaisse.Items.Clear();
            listSolde.Clear();
            var mvt_t = dbSolde.LivreDeCaisse(numCompte, date1, date2);
            if (mvt_t != null)
            {

                foreach (var item in mvt_t)
                {
                    itemsLivreDeCaisse.Items.Add(item);
                    listSolde.Add(item);

                }
            }
        }

        private void doubleLivreDeCaisse(object sender, MouseButtonEventArgs e)
        {
            // SelectedIndex indexes listSolde because both were filled in the same order; -1 or an
            // empty list opens nothing.
            if (listSolde.Count > 0 && itemsLivreDeCaisse.SelectedIndex >= 0)
            {
                int id = itemsLivreDeCaisse.SelectedIndex;
                new ReleverView(listSolde[id].NumCompte, date_debut, date_fin, listSolde[id].DesignationCompte).ShowDialog();
            }
        }
    }
}
