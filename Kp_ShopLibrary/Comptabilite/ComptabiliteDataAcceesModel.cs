using Kp_ShopLibrary.tMvtComptes;
using System;

namespace Kp_ShopLibrary.Comptabilite
{
    public class ComptabiliteDataAcceesModel
    {
        MvtCompteDataAccessLayer mvt = new MvtCompteDataAccessLayer();

        /// <summary>
        /// Writes the entry as two account movements of the operation: Montant in Entree on the
        /// debit account and in Sortie on the credit account.
        /// </summary>
        public void NouveauMvtCompte(OperationComptableModel operation)
        {
            Mouvement(operation, operation.NumCompteDebitEntree, operation.DesignationCompteDebitEntree, operation.Montant, 0);
            Mouvement(operation, operation.NumCompteCreditSortie, operation.DesignationCompteCreditSortie, 0, operation.Montant);
        }

        private void Mouvement(OperationComptableModel operation, string numCompte, string libeleDeCompte, double entree, double sortie)
        {
            MvtCompteModel mvtCompte = new MvtCompteModel();
            mvtCompte.NumOperation = operation.NumOperation;
            mvtCompte.NumCompte = Convert.ToInt32(numCompte);
            mvtCompte.LibeleDeCompte = libeleDeCompte;
            mvtCompte.Details = operation.Libelle;
            mvtCompte.Qte = Convert.ToInt32(operation.Qte);
            mvtCompte.Entree = entree;
            mvtCompte.Sortie = sortie;
            mvt.AjouterMvtCompte(mvtCompte);
        }
    }
}
