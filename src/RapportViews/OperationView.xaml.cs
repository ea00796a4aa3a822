/*
 * Reports operations over a date range with totals, lets the user pick one to list its stock moves
 * with sub-totals, and can delete an operation with its stock and account moves. Two queries feed
 * two pairs of lists: listOperations fills the grid, with custom_listOp as the shown rows and
 * rechercheCustomList as the full set, while listOperationsTotal fills listOpTot for the totals
 * and listOpTotRecherche as its full set. The search rebuilds each shown list from its full set,
 * so clearing the box brings every row back without a new query. numOperation holds the last
 * picked operation and is what deletion acts on.
 */
using Kp_ShopLibrary.tMvtComptes;
using Kp_ShopLibrary.tMvtStocks;
using Kp_ShopLibrary.tOperations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Kp_Shop.RapportViews
{
    /// <summary>
    /// Logique d'interaction pour OperationView.xaml
    /// </summary>
    public partial class OperationView : Window
    {
        /// <summary>
        /// Range bounds as yyyy-MM-dd strings, passed to both operation queries.
        /// </summary>
        string dateDebut = "", dateFin = "";
        OperationDataAccessLayer db = new OperationDataAccessLayer();
        List<OperationModel> listOpTot = new List<OperationModel>();
        List<OperationModel> listOpTotRecherche = new List<OperationModel>();

        /// <summary>
        /// Number of the operation last chosen with btnChoixOperation; deletion and the stock grid
        /// use it.
        /// </summary>
        string numOperation = "";
        MvtStockDataAccess dbMvt = new MvtStockDataAccess();
        List<OperationModel> custom_listOp = new List<OperationModel>();
        List<OperationModel> rechercheCustomList = new List<OperationModel>();
        List<MvtStockModel> custom_listMvt = new List<MvtStockModel>();

        MvtCompteDataAccessLayer dbMvtCompte = new MvtCompteDataAccessLayer();
        public OperationView()
        {
            InitializeComponent();

            DP2.SelectedDate = DateTime.Today;
            DP1.SelectedDate = DateTime.Today;
            
            dateDebut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            dateFin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");
            
            ShowOperations();
        }
        
        /// <summary>
        /// Clears all four lists before the queries so reloads never duplicate rows, then fills
        /// them and computes the totals, which must come after listOpTot is filled.
        /// </summary>
        public void ShowOperations()
        {
            itemsRapport.Items.Clear();
            listOpTot.Clear();
            custom_listOp.Clear();
            rechercheCustomList.Clear();
            listOpTotRecherche.Clear();
            var ops = db.listOperations(dateDebut, dateFin);
            var ops_t = db.listOperationsTotal(dateDebut, dateFin);
            foreach (var item in ops)
            {
                itemsRapport.Items.Add(item);
                custom_listOp.Add(item);
                rechercheCustomList.Add(item);
            }
            foreach(var item in ops_t)
            {
                listOpTot.Add(item);
                listOpTotRecherche.Add(item);
            }

            TotalMvtEntreSortie();

        }

        /// <summary>
        /// Refills the stock-move grid and custom_listMvt for one operation, then recomputes its
        /// sub-totals.
        /// </summary>
        public void ShowMvtStock(string NumOperation)
        {

            itemsMvtStock.Items.Clear();
            custom_listMvt.Clear();
            foreach (var item in dbMvt.listMvtStock(NumOperation))
            {
                itemsMvtStock.Items.Add(item);
                custom_listMvt.Add(item);
            }
            sousTotalMvtEntreeEtsortie();
        }

        private void btnChoixEcartDate(object sender, RoutedEventArgs e)
        {
            // A cleared picker has no date: the range shown stays as it is.
            if (DP1.Text == "" || DP2.Text == "")
                return;
            itemsRapport.Items.Clear();
            custom_listOp.Clear();
            rechercheCustomList.Clear();
            listOpTotRecherche.Clear();
            listOpTot.Clear();

            // Same steps as ShowOperations, after reading the new range from the pickers.
            dateDebut = Convert.ToDateTime(DP1.Text).ToString("yyyy-MM-dd");
            dateFin = Convert.ToDateTime(DP2.Text).ToString("yyyy-MM-dd");

            var ops = db.listOperations(dateDebut, dateFin);
            var ops_t = db.listOperationsTotal(dateDebut, dateFin);
            foreach (var item in ops)
            {
                itemsRapport.Items.Add(item);
                custom_listOp.Add(item);
                rechercheCustomList.Add(item);
            }
            foreach (var item in ops_t)
            {
                listOpTot.Add(item);
                listOpTotRecherche.Add(item);
            }

            TotalMvtEntreSortie();
        }
        private void btnChoixOperation(object sender, RoutedEventArgs e)
        {
            var id = itemsRapport.SelectedIndex;
            
            // Does nothing if no operation row is selected, as id is then -1.
            if (id < 0)
                return;
            // custom_listOp follows the grid rows even when filtered, so the index picks the shown
            // operation.
            numOperation = custom_listOp[id].NumOperation;

            ShowMvtStock(numOperation);
        }
        
        /// <summary>
        /// Sums Sortie into the first sub-total box and Vente into the second over custom_listMvt,
        /// e.g. Sortie 10 and 5 give "$ 15".
        /// </summary>
        private void sousTotalMvtEntreeEtsortie()
        {
            double total_e = 0;
            double total_s = 0;
            for (int i = 0; i < custom_listMvt.Count; i++)
            {
                total_e = total_e + custom_listMvt[i].Sortie;
                total_s = total_s + custom_listMvt[i].Vente;
            }
            txtSousTotalMvtsEntree.Text = "$ " + total_e;
            txtSousTotalMvtsSortie.Text = "$ " + total_s;

        }

        /// <summary>
        /// Same sums over listOpTot with Sortie and SommeVente, so a search narrows the totals to
        /// the matching operations.
        /// </summary>
        private void TotalMvtEntreSortie()
        {
            double total_e = 0;
            double total_s = 0;
            for (int i = 0; i < listOpTot.Count; i++)
            {
                total_e = total_e + listOpTot[i].Sortie;
                total_s = total_s + listOpTot[i].SommeVente;
            }
            txtTotalOperationMvtsEntree.Text = "$ " + total_e;
            txtTotalOperationMvtsSortie.Text = "$ " + total_s;
        }
        /// <summary>
        /// Keeps operations whose NumOperation contains the text, case-sensitive, in both the shown
        /// rows and the totals list; e.g. "12" keeps "OP120" and "A12". An empty box copies the
        /// full sets back. Only itemsRapport, custom_listOp and listOpTot are cleared; the two full
        /// sets are kept.
        /// </summary>
        private void ClickSearchOperation(object sender, TextChangedEventArgs e)
        {

            var search = sender as TextBox;

            if (search.Text != "")
            {

                itemsRapport.Items.Clear();
                listOpTot.Clear();
                custom_listOp.Clear();

                for (int i = 0; i < rechercheCustomList.Count; i++)
                {
                    if (rechercheCustomList[i].NumOperation.Contains(search.Text))
                    {
                        itemsRapport.Items.Add(rechercheCustomList[i]);
                        custom_listOp.Add(rechercheCustomList[i]);
                    }
                    
                }
                for(int j = 0; j < listOpTotRecherche.Count; j++)
                {
                    if (listOpTotRecherche[j].NumOperation.Contains(search.Text))            
                        listOpTot.Add(listOpTotRecherche[j]);
                       
                }


                TotalMvtEntreSortie();
            }
            else
            {
                itemsRapport.Items.Clear();
                listOpTot.Clear();
                custom_listOp.Clear();
                for (int l = 0; l < rechercheCustomList.Count; l++)
                {
                    itemsRapport.Items.Add(rechercheCustomList[l]);
                    custom_listOp.Add(rechercheCustomList[l]);

                }
                for (int c = 0; c < listOpTotRecherche.Count; c++)
                {
                    listOpTot.Add(listOpTotRecherche[c]);

                }
                TotalMvtEntreSortie();
            }
        }
        /// <summary>
        /// Deletes by numOperation the operation, its stock moves and its account moves, then
        /// reloads the operations and the stock grid for that same number.
        /// </summary>
        private void btnSupprimerOperation(object sender, RoutedEventArgs e)
        {
            db.SupprimerOperation(numOperation);
            dbMvt.SupprimerMvtStockDeOperation(numOperation);
            dbMvtCompte.SupprimerMvtCompteDeOparation(numOperation);
            ShowOperations();
            ShowMvtStock(numOperation);
        }

        private void btnModifierMvt(object sender, RoutedEventArgs e)
        {

        }

        private void btnSupprimerMvt(object sender, RoutedEventArgs e)
        {

        }

        private void printBtnClick(object sender, RoutedEventArgs e)
        {

        }
    }
}
