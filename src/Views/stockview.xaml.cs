using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tStocks;
using Kp_ShopLibrary.tUtilisateurs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Kp_Shop.Views.ModificationFolder;

namespace Kp_Shop.Views
{
    /// <summary>
    /// Logique d'interaction pour stockView.xaml
    /// </summary>
    public partial class stockView : UserControl
    {

        /// <summary>
        /// Set once to today in yyyy-MM-dd form when the screen is built; nothing shown reads it.
        /// </summary>
        private string strDate;

        StockDataAccess db = new StockDataAccess();

        

        List<StockModel> deleteList = new List<StockModel>();
      

        public stockView()
        {
            InitializeComponent();

            ShowStock();

            deleteList.Clear();

            DateTime date = DateTime.Now;
            strDate = date.ToString("yyyy-MM-dd");
        }


        /// <summary>
        /// Empty or non-numeric prices are refused before anything is saved. The rest of the
        /// fields get fixed starting values, with zero stock and no account.
        /// </summary>
        private void btnEnregisterArticle(object sender, RoutedEventArgs e)
        {
            double prixAchat, prixVente;
            if (!double.TryParse(txtBoxPrixAchat.Text, out prixAchat) || !double.TryParse(txtBoxPrixVente.Text, out prixVente))
            {
                MessageBox.Show("Prix invalide");
                return;
            }
            StockModel stock = new StockModel(); 

           
            // The category combo holds only "1" to "3", so this conversion cannot fail.
            stock.CategorieArticle = Convert.ToInt32(cmbxCategorieArticle.SelectionBoxItem.ToString());
            stock.DesegnationArticle = txtBoxArticle.Text;
            stock.PrixAchat = prixAchat;
            stock.PrixVente = prixVente;
            stock.QteEnDet = 0.00; 
            stock.Compte = 0;
            stock.Solde = 0.00;
            stock.CodeDepartement = "";
            stock.CreeerPar = ""; 
            stock.UniteEngro = ""; 
            stock.UiniteEnDetaille = ""; 
            stock.Critique = 1;
            stock.Enstock = 1.00;
            stock.indicateur = 1;
            stock.BarCode = txtBoxBarCode.Text;

            db.AjouterArticle(stock);


            txtBoxArticle.Text = "";
            txtBoxPrixAchat.Text = "";
            txtBoxPrixVente.Text = "";
            txtBoxBarCode.Text = "";

            ShowStock();


        }
        public void ShowStock()
        {
            itemsStock.Items.Clear();

            foreach (var e in db.listeStock())
            {
                itemsStock.Items.Add(e);
            }
        }



        /// <summary>
        /// As on the user screen, only the first ticked article is edited and the tick list is
        /// cleared, so no article stays pending after the edit dialog closes.
        /// </summary>
        private void btnModifierArticle(object sender, RoutedEventArgs e)
        {

            if (deleteList.Count != 0)
            {
                

                // The dialog gets the grid so it can refresh it after saving.
                ModifierArticle d = new ModifierArticle(deleteList[0], itemsStock);
                deleteList.Clear();
                d.ShowDialog();
               
            }
        }


        private void btnSupprimerArticle(object sender, RoutedEventArgs e)
        {

            if (deleteList.Count != 0)
            {
               
                db.SupprimerArticle(deleteList);
                deleteList.Clear();
                ShowStock();
            }
        }




        /// <summary>
        /// Uses the article of the row that owns the box, selected or not.
        /// </summary>
        private void McCheckBox_UncheckedArticle(object sender, RoutedEventArgs e)
        {
            var element = (sender as CheckBox).DataContext as StockModel;
            for (int i = deleteList.Count - 1; i >= 0; i--)
            {
                if (deleteList[i].IdArticle == element.IdArticle)
                {
                    int ii = deleteList.IndexOf(deleteList[i]);

                    // Walking backwards, every entry of the article goes, even one ticked twice.
                    deleteList.RemoveAt(ii);
                }
            }

        }

        /// <summary>
        /// Nothing stops the same article being added twice if it is ticked again.
        /// </summary>
        private void McCheckBox_checkedArticle(object sender, RoutedEventArgs e)
        {
            // The row that owns the box, selected or not.
            var element = (sender as CheckBox).DataContext as StockModel;
            deleteList.Add(element);
           

        }


        /// <summary>
        /// Reloads all stock on every keystroke. The match on DesegnationArticle is case-sensitive,
        /// and an empty box shows everything.
        /// </summary>
        private void ClickSearchArticle(object sender, TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            List<StockModel> listArticle = db.listeStock();

            if (textbox.Text != "")
            {
                itemsStock.Items.Clear();
                for (int i = 0; i < listArticle.Count; i++)
                {
                    if (listArticle[i].DesegnationArticle.Contains(textbox.Text))
                    {
                        itemsStock.Items.Add(listArticle[i]);
                    }


                }
            }
            else
            {
                itemsStock.Items.Clear();
                for (int i = 0; i < listArticle.Count; i++)
                {
                    itemsStock.Items.Add(listArticle[i]);
                }
            }
        }

    }

}
