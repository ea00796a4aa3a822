/*
 * Writes and deletes account movements in tMvtComptes through Connexion. The database stamps each
 * new row's DateOp, and deleting by operation number removes every movement of that operation at
 * once.
 */
namespace Kp_ShopLibrary.tMvtComptes
{
    public class MvtCompteDataAccessLayer
    {
        /// <summary>
        /// Stores the movement dated today.
        /// </summary>
        public void AjouterMvtCompte(MvtCompteModel mvt)
        {
            Connexion.Executer(
                "INSERT INTO tMvtComptes (NumOperation, NumCompte, LibeleDeCompte, Details, Qte, Entree, Sortie, CodeLibele, DateOp) " +
                "VALUES (@NumOperation, @NumCompte, @LibeleDeCompte, @Details, @Qte, @Entree, @Sortie, @CodeLibele, date('now', 'localtime'))",
                mvt);
        }

        public void SupprimerMvtCompteDeOparation(string numOperation)
        {
            // An operation with no movements just changes zero rows.
            Connexion.Executer("DELETE FROM tMvtComptes WHERE NumOperation = @numOperation", new { numOperation });
        }
    }
}
