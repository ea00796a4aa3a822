/*
 * Edits an existing stock article in a dialog. The constructor copies the article's name, prices
 * and category into the form and keeps only its CodeArticle in stock. Saving validates the prices
 * and fills stock from the form plus fixed values. It then sends stock to
 * StockDataAccess.ModifierArticle and, on success, closes and reloads the caller's DataGrid from
 * the full stock list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Kp_ShopLibrary.tStocks;

namespace Kp_Shop.Views.ModificationFolder
{
    /// <summary>
    /// Interaction logic for ModifierArticle.xaml
    /// </summary>
    public partial class ModifierArticle : Window
    {
        private StockDataAccess db = new StockDataAccess();
        /// <summary>
        /// The caller's grid, refilled by ShowStock after a successful save.
        /// </summary>
        private DataGrid datagrid;

        private StockModel stock = new StockModel();
        public ModifierArticle(StockModel stockmodel, DataGrid data)
        {
            InitializeComponent();
            this.datagrid = data;
            this.txtBoxArticleModification.Text = stockmodel.DesegnationArticle;
            this.txtBoxPrixAchatModification.Text = stockmodel.PrixAchat.ToString();
            // Category numbers start at 1 while combo indexes start at 0, so category 3 selects
            // the third item.
            this.cmbxCategorieArticleModification.SelectedIndex = stockmodel.CategorieArticle - 1;
            this.txtBoxPrixVenteModification.Text = stockmodel.PrixVente.ToString();
            stock.CodeArticle = stockmodel.CodeArticle;
        }

        private void btnEnregisterArticlerModification(object sender, RoutedEventArgs e)
        {
            // The category comes from the combo box's displayed text and must parse as an integer,
            // or Convert throws FormatException. Both prices are parsed with the current culture,
            // and empty or non-numeric prices are refused before anything is saved.
            double prixAchat, prixVente;
            if (!double.TryParse(this.txtBoxPrixAchatModification.Text, out prixAchat) || !double.TryParse(this.txtBoxPrixVenteModification.Text, out prixVente))
            {
                MessageBox.Show("Prix invalide");
                return;
            }
            stock.CategorieArticle = Convert.ToInt32(this.cmbxCategorieArticleModification.SelectionBoxItem.ToString());
            stock.DesegnationArticle = this.txtBoxArticleModification.Text;
            stock.PrixAchat = prixAchat;
            stock.PrixVente = prixVente;
            // Fields the form does not show get these fixed values, not the article's current
            // ones.
            stock.QteEnDet = 0.0d;
            stock.Compte = 0;
            stock.Solde = 0.0d;
            stock.CodeDepartement = "";
            stock.CreeerPar = "";
            stock.UniteEngro = "";
            stock.UiniteEnDetaille = "";
            stock.Critique = 1;
            stock.Enstock = 1.0d;
            stock.indicateur = 1;
            // Only a result of 1 counts as success; any other value shows the failure with the
            // article code and leaves the dialog open.
            int result = db.ModifierArticle(stock);
            if (result == 1)
            {
                txtBoxArticleModification.Text = "";
                txtBoxPrixAchatModification.Text = "";
                txtBoxPrixVenteModification.Text = "";
                this.Close();
                // The grid belongs to the caller, so it can still be refilled after this window is
                // closed.
                this.ShowStock();
                MessageBox.Show("Modification bien éffectuée ");
            }
            else
            {
                MessageBox.Show("Modification échouée " + stock.CodeArticle);
            }
        }

        public void ShowStock()
        {
            this.datagrid.Items.Clear();
            List<StockModel> list = db.listeStock();
            foreach (StockModel model in list)
            {
                this.datagrid.Items.Add(model);
            }
        }
    }
}
