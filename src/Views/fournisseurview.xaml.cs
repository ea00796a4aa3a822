/*
 * Code-behind for the fournisseurView control. The constructor only builds the controls from the
 * XAML. The search, tick, edit, delete and save handlers wired to it have empty bodies, so none of
 * them reads or changes any data.
 */
using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tUtilisateurs;
using System.Windows;
using System.Windows.Controls;

namespace Kp_Shop.Views
{
    /// <summary>
    /// Logique d'interaction pour fournisseurView.xaml
    /// </summary>
    public partial class fournisseurView : UserControl
    {
        

        public fournisseurView()
        {
            // No list is loaded here, unlike the user screen, which fills its grid in the
            // constructor.
            InitializeComponent();


           
        }


        private void clickSearchFournisseur(object sender, TextChangedEventArgs e)
        {
            


        }






        private void McCheckBox_checked(object sender, RoutedEventArgs e)
        {

            




        }



        private void McCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
           
        }

        private void btnModifierFournisseur(object sender, RoutedEventArgs e)
        {
          

           
        }


        private void btnSupprimerFournisseur(object sender, RoutedEventArgs e)
        {
       

        }




        private void btnEnregisterFournisseur(object sender, RoutedEventArgs e)
        {
            
            

        }
    }

}
