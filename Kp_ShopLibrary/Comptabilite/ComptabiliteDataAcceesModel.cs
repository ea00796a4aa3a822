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
            MvtCompteModel debit = new MvtCompteModel();
            debit.NumOperation = operation.NumOperation;
            debit.NumCompte = Convert.ToInt32(operation.NumCompteDebitEntree);
            debit.LibeleDeCompte = operation.DesignationCompteDebitEntree;
            debit.Details = operation.Libelle;
            debit.Qte = Convert.ToInt32(operation.Qte);
            debit.Entree = operation.Montant;
            debit.Sortie = 0;
            mvt.AjouterMvtCompte(debit);

            MvtCompteModel credit = new MvtCompteModel();
            credit.NumOperation = operation.NumOperation;
            credit.NumCompte = Convert.ToInt32(operation.NumCompteCreditSortie);
            credit.LibeleDeCompte = operation.DesignationCompteCreditSortie;
            credit.Details = operation.Libelle;
            credit.Qte = Convert.ToInt32(operation.Qte);
            credit.Entree = 0;
            credit.Sortie = operation.Montant;
            mvt.AjouterMvtCompte(credit);
        }
    }
}
