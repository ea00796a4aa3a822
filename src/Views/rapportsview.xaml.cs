/*
 * Opens report windows. Each button handler builds a new window from Kp_Shop.RapportViews and
 * shows it with ShowDialog, so the handler returns only after that window closes. No state is kept
 * between clicks.
 */
using System.Windows;
using System.Windows.Controls;

namespace Kp_Shop.Views
{
    /// <summary>
    /// Logique d'interaction pour rapportsView.xaml
    /// </summary>
    public partial class  rapportsView : UserControl
    {

        public rapportsView()
        {
            InitializeComponent();
        }

        private void btnFournisseur(object sender, RoutedEventArgs e)
        {
            // A fresh instance is created per click, so a report window never reuses an earlier
            // opening.
            Kp_Shop.RapportViews.FournisseurView dialog = new Kp_Shop.RapportViews.FournisseurView();

            dialog.ShowDialog();

            

        }

        private void btnOperations(object sender, RoutedEventArgs e)
        {
            Kp_Shop.RapportViews.OperationView dialog = new Kp_Shop.RapportViews.OperationView();

            dialog.ShowDialog();
        }

        private void btnClients(object sender, RoutedEventArgs e)
        {
            Kp_Shop.RapportViews.ClientView dialog = new Kp_Shop.RapportViews.ClientView();

            dialog.ShowDialog();
        }

        private void btnStock(object sender, RoutedEventArgs e)
        {
            Kp_Shop.RapportViews.DepotView dialog = new Kp_Shop.RapportViews.DepotView();

            dialog.ShowDialog();

        }

        private void btnLivreDeCaisse(object sender, RoutedEventArgs e)
        {
            // This is the only report window built with an argument, the fixed number 571001; the
            // others use parameterless constructors.
            Kp_Shop.RapportViews.LivreDeCaisseView dialog = new Kp_Shop.RapportViews.LivreDeCaisseView(571001);

            dialog.ShowDialog();
        }

        private void btnBalance(object sender, RoutedEventArgs e)
        {

            Kp_Shop.RapportViews.Balance dialog = new Kp_Shop.RapportViews.Balance();

            dialog.ShowDialog();
        }
    }
}
