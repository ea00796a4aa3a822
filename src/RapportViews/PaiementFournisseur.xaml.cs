/*
 * Records a supplier payment as one operation and two account movements. The constructor receives
 * the supplier account, its label, a quantity, a description and the amount due, and it prefills
 * the amount box with the amount due. On OK, the typed amount is parsed and an operation is
 * created from the description and the current user name. The operation's number then links a
 * movement on the supplier account with a withdrawal from the fixed principal account.
 */
using Kp_ShopLibrary.tMvtComptes;
using Kp_ShopLibrary.tOperations;
using System;
using System.Windows;

namespace Kp_Shop.RapportViews
{
    /// <summary>
    /// Interaction logic for PaiementFournisseur.xaml
    /// </summary>
    public partial class PaiementFournisseur : Window
    {
        MvtCompteDataAccessLayer mvt = new MvtCompteDataAccessLayer();
        OperationDataAccessLayer operation = new OperationDataAccessLayer();
        int numCompteFournisseur;
        string detail;
        double montantPayer;
        string designationCompte;
        /// <summary>
        /// The typed amount is taken from this fixed account, and the second movement writes its
        /// label as plain text.
        /// </summary>
        int numComptePrincipale = 571001;
        int Qte;
        public PaiementFournisseur(int numCompteFournisseur, string LibelleCompte, int Qte, string details, double montantPayer)
        {
            InitializeComponent();
            this.numCompteFournisseur = numCompteFournisseur;
            this.detail = details;
            this.montantPayer = montantPayer;
            this.designationCompte = LibelleCompte;
            this.Qte = Qte;
            textDetails.AppendText(details);
            textMontantPayer.Text = montantPayer.ToString();
        }
        private void EffectuerPaiement()
        {
            // An amount that does not parse writes nothing, not even the operation.
            double montantTape;
            if (!double.TryParse(textMontantPayer.Text, out montantTape))
            {
                MessageBox.Show("Montant invalide");
                return;
            }
            OperationModel model=new OperationModel();
            model.Libelle = detail;

            model.NomUt = MainWindow.NomUtilisateur;
            model.CodeEtatdeBesoin = "Eb";
            // The returned operation number ties both movements together. An empty string means no
            // operation was recorded, and then neither movement is written.
            string numOperation = operation.AjouterOperation(model);
            if(numOperation!="")
            {
                //on efectue le paiement du fourniseeur
                MvtCompteModel mvtCompteModel= new MvtCompteModel();
                mvtCompteModel.NumOperation= numOperation;
                mvtCompteModel.Qte = Qte;
                mvtCompteModel.Entree = montantPayer;
                // The supplier row enters the full amount due and removes the part left unpaid.
                // For example, a due amount of 500 and a typed amount of 300 give Entree 500 and
                // Sortie 200.
                mvtCompteModel.Sortie =montantPayer- montantTape;
                mvtCompteModel.LibeleDeCompte=designationCompte;
                mvtCompteModel.NumCompte = numCompteFournisseur;
                mvtCompteModel.Details = detail;
                mvtCompteModel.CodeLibele = "ok";
                mvt.AjouterMvtCompte(mvtCompteModel);
                //on debit le compte bunia principale
                MvtCompteModel mvtCompteModel1= new MvtCompteModel();
                mvtCompteModel1.NumOperation = numOperation;
                mvtCompteModel1.Qte = Qte;
                mvtCompteModel1.Entree = 0;
                // The principal account gives out exactly the typed amount, so the 500/300 example
                // records Sortie 300 here.
                mvtCompteModel1.Sortie = montantTape;
                mvtCompteModel1.LibeleDeCompte = "BUNIA PRINCIPALE";
                mvtCompteModel1.NumCompte = numComptePrincipale;
                mvtCompteModel1.Details = detail;
                mvtCompteModel1.CodeLibele = "ok";
                mvt.AjouterMvtCompte(mvtCompteModel1);
                MessageBox.Show("Bien Effectué, la valeur est : ");
            }
        }

        private void btn_Ok(object sender, RoutedEventArgs e)
        {
            // The window closes after the attempt whatever its outcome, including after the
            // invalid amount message.
            this.EffectuerPaiement();
            this.Close();
        }

        private void btn_quitter(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
