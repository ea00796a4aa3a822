/*
 * Edits an existing user and keeps the user's account in step. The constructor stores the user's
 * id, original level, account number and name, and fills the form. Saving first runs UpdateCompte,
 * which may switch compteUtilisateur to a new account. It then saves the user with that number
 * through UtilisateurDataAccess and, on success, closes and reloads the caller's grid. The account
 * is touched only when VerifierCompte returns the stored number with the original user name as
 * designation. In that case a changed level adds a new account in the group for that level, and an
 * unchanged level updates the existing account's designation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tUtilisateurs;

namespace Kp_Shop.Views.ModificationFolder
{
    /// <summary>
    /// Interaction logic for ModifierUtilisateur.xaml
    /// </summary>
    public partial class ModifierUtilisateur : Window
    {
        private CompteDataAccess dataCompte = new CompteDataAccess();

        /// <summary>
        /// Set only by getSelectedNiveau: 521 for the Admin item, 411 for the client item.
        /// </summary>
        private int groupeUtilisateur;
        /// <summary>
        /// Starts as the user's account; getSelectedNiveau replaces it with a new number when the
        /// level changes.
        /// </summary>
        private int compteUtilisateur;
        private string niveauUtilisateur = "";
        private string nomUtilisateur = "";

        private UtilisateurDataAccess db = new UtilisateurDataAccess();
        private Utilisateur user = new Utilisateur();
        private DataGrid dagrid;

        public ModifierUtilisateur(Utilisateur ut, DataGrid data)
        {
            InitializeComponent();
            this.dagrid = data;
            this.user.IdUtilisateur = ut.IdUtilisateur;

            this.niveauUtilisateur = ut.NiveauUtilisateur;
            this.compteUtilisateur = ut.Compte;
            this.nomUtilisateur = ut.NomUtilisateur;
            this.txtBoxNomUtModifier.Text = ut.NomUtilisateur;
            this.txtBoxMotDePasseModifier.Text = ut.MotPasseUtilisateur;
            this.cmbxCategorieModifier.SelectionBoxItem.Equals(ut.NiveauUtilisateur);
            // Any level other than "Admin" selects the client item.
            if (ut.NiveauUtilisateur == "Admin")
            {
                this.cmbxCategorieModifier.SelectedItem = cmbBoxModifierAdmin;
            }
            else
            {
                this.cmbxCategorieModifier.SelectedItem = cmbBoxModifierClient;
            }
            this.txtBoxServiceAffectModifier.Text = ut.ServiceAffe;
            this.txtBoxDesignationUtModifier.Text = ut.DesignationUt;
        }

        private void btnEnregisterEmployerModifier(object sender, RoutedEventArgs e)
        {
            // Must run before user.Compte is set, since it can replace compteUtilisateur; for
            // example, a change from client to Admin stores the new group 521 account number on
            // the user.
            UpdateCompte();
            user.NomUtilisateur = txtBoxNomUtModifier.Text;
            user.MotPasseUtilisateur = txtBoxMotDePasseModifier.Text;
            // The level is saved as the selected item's displayed text, the same form that
            // UpdateCompte compares with niveauUtilisateur.
            user.NiveauUtilisateur = cmbxCategorieModifier.SelectionBoxItem.ToString();
            user.ServiceAffe = txtBoxServiceAffectModifier.Text;
            user.Compte = compteUtilisateur;
            user.DesignationUt = txtBoxDesignationUtModifier.Text;
            user.FonctionUt = "";

            int result = db.ModifierUtililisateur(user);
            if (result == 1)
            {
                this.txtBoxNomUtModifier.Text = "";
                this.txtBoxMotDePasseModifier.Text = "";
                this.txtBoxServiceAffectModifier.Text = "";
                this.txtBoxDesignationUtModifier.Text = "";
                this.Close();
                this.ShowUtilisateurs();
                MessageBox.Show("Modification bien éffectuée ");
            }
            else
            {
                MessageBox.Show("Modification échouée");
            }
        }

        private void UpdateCompte()
        {
            CompteModel obtenirCompteModel = new CompteModel();
            obtenirCompteModel.NumCompte = compteUtilisateur;
            CompteModel c = dataCompte.VerifierCompte(obtenirCompteModel);
            int numCompte = c.NumCompte;
            string designationCompte = c.DesignationCompte;
            // If the account's designation no longer equals the original user name, no account is
            // added or changed, but the user is still saved.
            if (numCompte == compteUtilisateur && designationCompte == nomUtilisateur)
            {
                if (cmbxCategorieModifier.SelectionBoxItem.ToString() != niveauUtilisateur)
                {
                    getSelectedNiveau();
                    CompteModel compteModel = new CompteModel();
                    compteModel.CreerPar = MainWindow.NomUtilisateur;
                    compteModel.DesignationCompte = txtBoxNomUtModifier.Text;
                    compteModel.NumCompte = compteUtilisateur;
                    compteModel.GroupeCompte = groupeUtilisateur;
                    compteModel.Activer = 1;
                    dataCompte.AjouterCompte(compteModel);
                }
                else
                {
                    CompteModel compteModel = new CompteModel();
                    compteModel.CreerPar = MainWindow.NomUtilisateur;
                    compteModel.DesignationCompte = txtBoxNomUtModifier.Text;
                    compteModel.NumCompte = compteUtilisateur;
                    compteModel.GroupeCompte = groupeUtilisateur;
                    compteModel.Activer = 1;
                    dataCompte.ModifierCompte(compteModel);
                }
            }
        }
        /// <summary>
        /// If neither item is selected, the group and account number keep their current values.
        /// </summary>
        private void getSelectedNiveau()
        {
            if (this.cmbBoxModifierAdmin.IsSelected)
            {
                groupeUtilisateur = 521;
                compteUtilisateur = dataCompte.DernierCompte(groupeUtilisateur);
            }
            else if (this.cmbBoxModifierClient.IsSelected)
            {
                groupeUtilisateur = 411;
                compteUtilisateur = dataCompte.DernierCompte(groupeUtilisateur);
            }
        }

        public void ShowUtilisateurs()
        {
            this.dagrid.Items.Clear();
            List<Utilisateur> list = db.listeUtilisateur();
            foreach (Utilisateur user in list)
            {
                this.dagrid.Items.Add(user);
            }
        }
    }
}
