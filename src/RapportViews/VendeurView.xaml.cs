/*
 * Lists the balances of all accounts in group 411 over a date range and shows their sum. The range
 * starts as today to today. Both the constructor and the date button call ShowSoldeVendeur, which
 * refills the list control and listSolde together and totals them with SetTotaSolde. The search
 * box re-queries the range and filters by account designation. Double-clicking a row opens that
 * account's statement for the same range.
 */
using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tMvtStocks;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Kp_Shop.RapportViews
{
    /// <summary>
    /// Interaction logic for VendeurView.xaml
    /// </summary>
    public partial class VendeurView : Window
    {
        CompteDataAccess dbSolde = new CompteDataAccess();
        private List<CompteModel> listSolde = new List<CompteModel>();
        /// <summary>
        /// This is the account group whose balances are listed; every query in this window uses it.
        /// </summary>
        private int groupeCompte = 411;
        private string date_debut = "";
        private string date_fin = "";
        public VendeurView()
        {
            InitializeComponent();
            DP2.SelectedDate = DateTime.Today;
            DP1.SelectedDate = DateTime.Today;

            itemsSoldeVendeur.Items.Clear();
            this.date_debut = Convert.ToDateTime(this.DP1.Text).ToString("yyyy-MM-dd");
            this.date_fin = Convert.ToDateTime(this.DP2.Text).ToString("yyyy-MM-dd");
            this.ShowSoldeVendeur(groupeCompte, this.date_debut, this.date_fin);
        }

        private void ClickSearchVendeur(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = sender as TextBox;

            // The query is repeated on each text change with the stored range. The total label is
            // not recomputed for the filtered rows.
            List<CompteModel> listToTriger = dbSolde.ListeSoldeSelonGroupeCompte(groupeCompte, date_debut, date_fin);
            if (textbox.Text != "")
            {
                itemsSoldeVendeur.Items.Clear();
                listSolde.Clear();
                for (int i = 0; i < listToTriger.Count; i++)
                {
                    // Matching is an ordinal, case-sensitive substring test on the account
                    // designation.
                    if (listToTriger[i].DesignationCompte.Contains(textbox.Text))
                    {
                        itemsSoldeVendeur.Items.Add(listToTriger[i]);
                        listSolde.Add(listToTriger[i]);
                    }
                }
            }
            else
            {
                itemsSoldeVendeur.Items.Clear();
                listSolde.Clear();
                for (int i = 0; i < listToTriger.Count; i++)
                {
                    itemsSoldeVendeur.Items.Add(listToTriger[i]);
                    listSolde.Add(listToTriger[i]);
                }
            }
        }

        private void btnChoixEcartDate(object sender, RoutedEventArgs e)
        {
            // A cleared picker has no date: the range shown stays as it is.
            if (this.DP1.Text == "" || this.DP2.Text == "")
                return;
            this.itemsSoldeVendeur.Items.Clear();
            // The dates are rewritten as yyyy-MM-dd, and these stored strings are later handed to
            // the statement window opened by a double click.
            this.date_debut = Convert.ToDateTime(this.DP1.Text).ToString("yyyy-MM-dd");
            this.date_fin = Convert.ToDateTime(this.DP2.Text).ToString("yyyy-MM-dd");
            this.ShowSoldeVendeur(this.groupeCompte, this.date_debut, this.date_fin);

        }

        private void printBtnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Not yet ready");
        }
        public void ShowSoldeVendeur(int groupeCompte, string date1, string date2)
        {
            itemsSoldeVendeur.Items.Clear();
            listSolde.Clear();
            List<Kp_ShopLibrary.tComptes.CompteModel> listSoldesCompte = dbSolde.ListeSoldeSelonGroupeCompte(groupeCompte, date1, date2);
            foreach (Kp_ShopLibrary.tComptes.CompteModel listSoldeCompte in listSoldesCompte)
            {
                itemsSoldeVendeur.Items.Add(listSoldeCompte);
                listSolde.Add(listSoldeCompte);
            }
            SetTotaSolde(listSoldesCompte);
        }

        private void DoubleClickVendeur(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The selected index is used on listSolde, which holds the same rows as the list
            // control in the same order. These two checks keep that index in range.
            if (listSolde.Count > 0 && this.itemsSoldeVendeur.SelectedIndex >= 0)
            {
               ReleverView releverView = new ReleverView(this.listSolde[this.itemsSoldeVendeur.SelectedIndex].NumCompte,
                     this.date_debut, this.date_fin,this.listSolde[this.itemsSoldeVendeur.SelectedIndex].DesignationCompte);
                // ShowDialog blocks this window until the statement window is closed.
                releverView.ShowDialog();
            }
        }
        /// <summary>
        /// Sums every balance, so 100 and -40 give "$ 60", and an empty list "$ 0".
        /// </summary>
        private void SetTotaSolde(List<CompteModel> mvt)
        {
            double solde = 0;
            for (int i = 0; i < mvt.Count; i++)
            {
                solde += Convert.ToDouble(mvt[i].Solde);
            }
            txtTotalSolde.Text = "$ " + (solde).ToString();
        }
    }
}
