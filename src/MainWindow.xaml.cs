/*
 * Main window shown after login. It closes the login window, binds a MainViewModel and sets its
 * buttons by user level. It also publishes the user's level, name and account in static fields
 * that other windows, such as ClienCredit, read.
 */
using Kp_Shop.ViewModels;
using System.Windows;

namespace Kp_Shop
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// These statics are shared by every window and are overwritten each time a MainWindow is
        /// constructed.
        /// </summary>
        public static string NomUtilisateur = "";
        public static int CompteUtilisateur = 0;
        public static string NiveauUtilisateur = "";

        public MainWindow(string _niveauUtlisateur, string nomUtilisateur, int compteUtilisateur, Window context)
        {
            InitializeComponent();
            context.Close();

            this.DataContext = new MainViewModel();
            setNivauUtilisateur(_niveauUtlisateur, nomUtilisateur);

            NiveauUtilisateur = _niveauUtlisateur;
            NomUtilisateur = nomUtilisateur;
            CompteUtilisateur = compteUtilisateur;
        }

        private void setNivauUtilisateur(string niveau, string nomUtilisateur)
        {
            // "Client" hides all five buttons and shows only the name, while "Admin" shows them
            // with a level prefix. Any other level keeps the XAML defaults, and the comparison
            // counts case.
            if(niveau.Equals("Client"))
            {
                textBlockNiveau.Text = nomUtilisateur;
                btnVente.Visibility = Visibility.Collapsed;
                btnStock.Visibility = Visibility.Collapsed;
                btnEmployer.Visibility = Visibility.Collapsed;
                btnRapport.Visibility = Visibility.Collapsed;
                btnAchat.Visibility = Visibility.Collapsed;
            }else if(niveau.Equals("Admin"))
            {
                textBlockNiveau.Text = niveau + " - " + nomUtilisateur;
                btnVente.Visibility = Visibility.Visible;
                btnStock.Visibility = Visibility.Visible;
                btnEmployer.Visibility = Visibility.Visible;
                btnRapport.Visibility = Visibility.Visible;
                btnAchat.Visibility = Visibility.Visible;
            }

            
        }
       
    }
}
