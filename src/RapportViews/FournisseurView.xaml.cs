/*
 * Lists the balances of the accounts in group groupeCompte over a date range, with a total and a
 * designation search. The range is kept as two yyyy-MM-dd strings, set from the pickers at start
 * and on each range click, and the search and the statement window reuse those strings rather than
 * reading the pickers again. listSolde mirrors the grid rows in order, so a selected row index
 * reads its account. ShowSoldeFournisseur reloads the rows and then the total.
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
    /// <summary>
    /// Logique d'interaction pour FournisseurView.xaml
    /// </summary>
    public partial class FournisseurView : Window
    {

        List<CompteModel> listStockArticle = new List<CompteModel>();
        CompteDataAccess dbSolde = new CompteDataAccess();
        List<CompteModel> listSolde = new List<CompteModel>();
        /// <summary>
        /// Account group passed to each balance query of this view.
        /// </summary>
        int groupeCompte = 451;
        string date_debut = "", date_fin = "";

        
        public FournisseurView()
        {
            InitializeComponent();

            // Both pickers start on today, so the first load covers one day and the two date
            // strings come out equal.
            DP2.SelectedDate = DateTime.Today;
            DP1.SelectedDate = DateTime.Today;
            itemsSoldeFournisseur.Items.Clear();
            date_debut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            date_fin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            ShowSoldeFournisseur(groupeCompte, date_debut, date_fin);
        }
        /// <summary>
        /// Re-queries the balances for the stored range on each keystroke, then keeps only accounts
        /// whose DesignationCompte contains the text, case-sensitive; an empty box shows them all.
        /// The grid and listSolde are cleared first so row indices stay aligned.
        /// </summary>
        private void ClickSearchFournisseur(object sender, TextChangedEventArgs e)
        {
            var search = sender as TextBox;
            var listCompte = dbSolde.ListeSoldeSelonGroupeCompte(groupeCompte, date_debut,date_fin);
            if (search.Text != "")
            {
                itemsSoldeFournisseur.Items.Clear();
                listSolde.Clear();
                for (int i = 0; i < listCompte.Count; i++)
                {
                    if (listCompte[i].DesignationCompte.Contains(search.Text))
                    {
                        itemsSoldeFournisseur.Items.Add(listCompte[i]);
                        listSolde.Add(listCompte[i]);
                    }
                }
            }
            else
            {
                itemsSoldeFournisseur.Items.Clear();
                listSolde.Clear();
                for (int i = 0; i < listCompte.Count; i++)
                {
                        itemsSoldeFournisseur.Items.Add(listCompte[i]);
                        listSolde.Add(listCompte[i]);
                }
            }

        }
        private void btnChoixEcartDate(object sender, RoutedEventArgs e)
        {
            // A cleared picker has no date: the range shown stays as it is.
            if (DP1.Text == "" || DP2.Text == "")
                return;
            itemsSoldeFournisseur.Items.Clear();
            // DP1 and DP2 are parsed from their text.
            date_debut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            date_fin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            ShowSoldeFournisseur(groupeCompte, date_debut, date_fin);
        }
        private void printBtnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Not yet ready");
        }


        /// <summary>
        /// Clears the grid and listSolde, then refills both from the query; a null result leaves
        /// them empty.
        /// </summary>
        public void ShowSoldeFournisseur(int groupeCompte, string date1, string date2)
        {
            itemsSoldeFournisseur.Items.Clear();
            listSolde.Clear();
            var mvt_t = dbSolde.ListeSoldeSelonGroupeCompte(groupeCompte, date1, date2);
            if (mvt_t != null)
            {

                foreach (var item in mvt_t)
                {
                    itemsSoldeFournisseur.Items.Add(item);
                    listSolde.Add(item);

                }
            }
            // With a null result SetTotaSolde returns early, so the total box keeps its previous
            // text.
            SetTotaSolde(mvt_t);
        }

        private void DoubleClickFournisseur(object sender, MouseButtonEventArgs e)
        {
            // Both checks keep SelectedIndex inside listSolde; -1 means no row is selected.
            if (listSolde.Count > 0 && itemsSoldeFournisseur.SelectedIndex >= 0)
            {
                int id = itemsSoldeFournisseur.SelectedIndex;
                new ReleverView(listSolde[id].NumCompte, date_debut,date_fin, listSolde[id].DesignationCompte).ShowDialog();
            }
            
        }

        /// <summary>
        /// Adds each Solde converted to double and writes the sum after a dollar sign, e.g.
        /// balances 120 and -45 give "$ 75".
        /// </summary>
        private void SetTotaSolde(List<CompteModel> mvt)
        {
            if (mvt == null)
                return;
            double total = 0;
            for (int i = 0; i < mvt.Count; i++)
            {
                total += Convert.ToDouble(mvt[i].Solde);
            }
            txtTotalSolde.Text = "$ " + total;
        }
    }
}
