/*
 * Manages the user grid. Saving creates an account in a group chosen from the category combo, then
 * a user linked to it by the same account number, and reloads the grid from the database. Ticked
 * rows are tracked in two parallel lists, one of users and one of account numbers, kept at equal
 * indices. Edit and delete act on these lists and clear both afterwards. Typing in the search box
 * re-reads every user and filters by name.
 */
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
    /// Logique d'interaction pour employersview.xaml
    /// </summary>
    public partial class employersView : UserControl, desplay
    {
        /// <summary>
        /// Account store used both to look up the group's account number and to create the account.
        /// </summary>
        CompteDataAccess dataCompte = new CompteDataAccess();
        /// <summary>
        /// GroupeCompte and NumCompte are set together by getSelectedNiveau and read by the save
        /// handler. If no category item is selected they keep their last values, or zero at start.
        /// </summary>
        int GroupeCompte;
        int NumCompte;

        UtilisateurDataAccess db = new UtilisateurDataAccess();
        

        /// <summary>
        /// Users ticked in the grid, in tick order. Edit uses index 0 and delete sends the whole
        /// list.
        /// </summary>
        List<Utilisateur> deleteList = new List<Utilisateur>();
        /// <summary>
        /// Mirror of deleteList holding only account numbers. Entry i belongs to user i, so any add
        /// or removal must touch both lists.
        /// </summary>
        List<CompteModel> deleteListComptes = new List<CompteModel>();
        


        public employersView()
        {
           
            InitializeComponent();


            ShowUtilisateurs();

            deleteList.Clear();
            deleteListComptes.Clear();


        }


        private void btnEnregisterEmployer(object sender, RoutedEventArgs e)
        {
            // Must run first: it picks the group and fetches NumCompte, which both the account and
            // the user below receive.
            getSelectedNiveau();

            CompteModel Compte = new CompteModel();


            Compte.CreerPar = MainWindow.NomUtilisateur; 
            Compte.DesignationCompte = txtBoxNomUt.Text; 
            Compte.NumCompte = NumCompte; 
            Compte.GroupeCompte = GroupeCompte;
            Compte.Activer = 1; 
            

            // The account is written before the user that refers to it through the same NumCompte.
            dataCompte.AjouterCompte(Compte);


            Utilisateur user = new Utilisateur();


            user.NomUtilisateur = txtBoxNomUt.Text;
            user.MotPasseUtilisateur = txtBoxMotDePasse.Text;
            // The level stored is the display text of the selected combo item, not its index.
            user.NiveauUtilisateur = cmbxCategorie.SelectionBoxItem.ToString();
            user.ServiceAffe = txtBoxServiceAffect.Text; 
            user.Compte = NumCompte; 
            user.DesignationUt = txtBoxDesignationUt.Text; 
            user.FonctionUt = "";

            db.AjouterUtilisateur(user);

            txtBoxNomUt.Text ="";
            txtBoxMotDePasse.Text ="";
            txtBoxServiceAffect.Text ="";
            txtBoxDesignationUt.Text="";

            ShowUtilisateurs();

        }



        public void ShowUtilisateurs()
        {
            itemsUsers.Items.Clear();

            // The grid is rebuilt from a fresh database read each time, so it shows saved state
            // rather than in-memory edits.
            foreach (var e in db.listeUtilisateur())
            {
                itemsUsers.Items.Add(e);
            }
        }



        /// <summary>
        /// Reads the user of the row that owns the checkbox, selected or not.
        /// </summary>
        private void McCheckBox_checked(object sender, RoutedEventArgs e)
        {
            var element = (sender as CheckBox).DataContext as Utilisateur;
            deleteList.Add(element);
            // Only NumCompte is filled. For example, ticking a user whose Compte is 411002 adds an
            // entry holding just 411002, at the same index as that user.
            CompteModel compte = new CompteModel(); 
            compte.NumCompte = element.Compte;
            deleteListComptes.Add(compte);
        
        }



        private void McCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // The row that owns the box, selected or not.
            var element = (sender as CheckBox).DataContext as Utilisateur;
            // Walking backwards, every entry of the user goes, even one ticked twice.
            for (int i = deleteList.Count - 1; i >= 0; i--)
            {
                if (deleteList[i].IdUtilisateur == element.IdUtilisateur)
                {
                    // ii is where the matched entry sits, and that index is removed from both
                    // lists to keep them aligned. For example, with lists [A,B], unticking A
                    // removes index 0 from each, leaving [B].
                    int ii = deleteList.IndexOf(deleteList[i]);

                    deleteList.RemoveAt(ii);
                    deleteListComptes.RemoveAt(ii);
                }
            }

        }

        private void btnSupprimerUtilisateur(object sender, RoutedEventArgs e)
        {
            if (deleteList.Count != 0)
            {
                db.SupprimerUtilisateur(deleteList);
                // Both lists are cleared, so they stay aligned.
                deleteList.Clear();
                deleteListComptes.Clear();
                ShowUtilisateurs();
            }
        }


        private void btnModifierUtilisateur(object sender, RoutedEventArgs e)
        {
            if (deleteList.Count != 0)
            {
                // Only the first ticked user is edited, and all ticks are forgotten, in both lists,
                // even though the grid checkboxes stay checked.
                Utilisateur u = deleteList[0];
                deleteList.Clear();
                deleteListComptes.Clear();

                ModifierUtilisateur m = new ModifierUtilisateur(u, itemsUsers);
                m.ShowDialog();
            }
        }




       

        private void clickSearchUtilisateur(object sender, TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            // Every keystroke re-reads all users. Contains is case-sensitive, so "ad" matches
            // "admin" but not "Admin".
            List<Utilisateur> listUtlisateur = db.listeUtilisateur();

            // An empty box shows the full list again, as after clearing the search.
            if (textbox.Text != "")
            {
                itemsUsers.Items.Clear();
                for (int i = 0; i < listUtlisateur.Count; i++)
                {
                    if (listUtlisateur[i].NomUtilisateur.Contains(textbox.Text))
                    {
                        itemsUsers.Items.Add(listUtlisateur[i]);
                    }


                }
            }
            else
            {
                itemsUsers.Items.Clear();
                for (int i = 0; i < listUtlisateur.Count; i++)
                {
                    itemsUsers.Items.Add(listUtlisateur[i]);
                }
            }
        }

        public void desplayData()
        {
            ShowUtilisateurs();

        }

        private void getSelectedNiveau() {
            if (cmbBoxItemAdmin.IsSelected) {
                GroupeCompte = 521; 
                // NumCompte is used exactly as DernierCompte returns it for the chosen group; no
                // increment is applied here.
                NumCompte = dataCompte.DernierCompte(GroupeCompte);
            }
            if (cmbBoxItemclient.IsSelected)
            {
                GroupeCompte = 411;
                NumCompte = dataCompte.DernierCompte(GroupeCompte);
            }
        
        }

    }

}
