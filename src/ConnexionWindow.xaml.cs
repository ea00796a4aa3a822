/*
 * Login window that checks both fields are filled and asks UtilisateurDataAccess for a user
 * matching the name and password. On a match it opens MainWindow with that user's level, name and
 * account number, and MainWindow closes this window from its constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Kp_Shop
{
    public partial class ConnexionWindow : Window
    {
        Kp_ShopLibrary.tUtilisateurs.UtilisateurDataAccess dataUtilisateur = new Kp_ShopLibrary.tUtilisateurs.UtilisateurDataAccess();

        string niveauUtlisateur = "";
        string nomUtilisateur = "";
        int compteUtilisateur;

        public ConnexionWindow()
        {
            InitializeComponent();
        }

        private void btn_quitter(object sender, RoutedEventArgs e)
        {
            // Quitting ends the whole application, not just this window.
            Application.Current.Shutdown();
        }

        private void btn_Connect(object sender, RoutedEventArgs e)
        {
            Kp_ShopLibrary.tUtilisateurs.Utilisateur user = new Kp_ShopLibrary.tUtilisateurs.Utilisateur();
            // An empty name or password shows a prompt without querying the data layer.
            if (textNomUt.Text.ToString() != "" && textMotDePasse.Text.ToString() != "")
            {
                user = connect(textNomUt.Text.ToString(), textMotDePasse.Text.ToString());
                // The returned user's name and password must equal the typed text exactly, with
                // case counted; otherwise the error message is shown.
                if (user.NomUtilisateur == textNomUt.Text.ToString() && user.MotPasseUtilisateur == textMotDePasse.Text.ToString())
                {
                    niveauUtlisateur = user.NiveauUtilisateur;
                    nomUtilisateur = user.NomUtilisateur;
                    compteUtilisateur = user.Compte;
                    MainWindow mainWindow = new MainWindow(niveauUtlisateur, nomUtilisateur, compteUtilisateur, this);
                    mainWindow.ShowDialog();

                }
                else
                {
                    MessageBox.Show("Le Nom ou Mot de passe est incorrect");
                }

            }
            else
            {
                MessageBox.Show("Veillez entrer vos indentifiants!");
            }

        }

        private Kp_ShopLibrary.tUtilisateurs.Utilisateur connect(string nomUt, string MotDePasse)
        {

            return dataUtilisateur.Connect(nomUt, MotDePasse);
        }

    }
}
