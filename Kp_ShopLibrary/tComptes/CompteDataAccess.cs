using System.Collections.Generic;

namespace Kp_ShopLibrary.tComptes
{
    /// <summary>
    /// Accounts and their reports. Debit is a movement's Entree, Credit its Sortie, and a Solde is
    /// Credit - Debit. Every date range is inclusive.
    /// </summary>
    public class CompteDataAccess
    {
        public List<CompteModel> listCompte(int groupeCompte)
        {
            return Connexion.Lister<CompteModel>(
                "SELECT * FROM tComptes WHERE GroupeCompte = @groupeCompte ORDER BY NumCompte",
                new { groupeCompte });
        }

        /// <summary>
        /// The number a new account of the group takes: the highest + 1, or 451001 for an empty
        /// group 451.
        /// </summary>
        public int DernierCompte(int groupeCompte)
        {
            return Connexion.Valeur<int>(
                "SELECT COALESCE(MAX(NumCompte) + 1, @groupeCompte * 1000 + 1) FROM tComptes WHERE GroupeCompte = @groupeCompte",
                new { groupeCompte });
        }

        public void AjouterCompte(CompteModel compte)
        {
            Connexion.Executer(
                "INSERT INTO tComptes (NumCompte, GroupeCompte, DesignationCompte, CreerPar, Activer) " +
                "VALUES (@NumCompte, @GroupeCompte, @DesignationCompte, @CreerPar, @Activer)",
                compte);
        }

        /// <summary>
        /// The stored account numbered compte.NumCompte, or an empty model when there is none.
        /// </summary>
        public CompteModel VerifierCompte(CompteModel compte)
        {
            return Connexion.Lire<CompteModel>(
                "SELECT * FROM tComptes WHERE NumCompte = @NumCompte", compte);
        }

        /// <summary>
        /// Renames the account; its group stays.
        /// </summary>
        public void ModifierCompte(CompteModel compte)
        {
            Connexion.Executer("UPDATE tComptes SET DesignationCompte = @DesignationCompte WHERE NumCompte = @NumCompte", compte);
        }

        public List<CompteModel> ListeSoldeSelonGroupeCompte(int groupeCompte, string date1, string date2)
        {
            return Connexion.Lister<CompteModel>(
                "SELECT c.*, TOTAL(m.Sortie) - TOTAL(m.Entree) AS Solde FROM tComptes c " +
                "LEFT JOIN tMvtComptes m ON m.NumCompte = c.NumCompte AND m.DateOp BETWEEN @date1 AND @date2 " +
                "WHERE c.GroupeCompte = @groupeCompte GROUP BY c.NumCompte ORDER BY c.NumCompte",
                new { groupeCompte, date1, date2 });
        }

        /// <summary>
        /// The account's movements in the range, oldest first. Solde is the opening balance, over
        /// the movements dated before date1, and is the same on every row.
        /// </summary>
        public List<CompteModel> ReleverDeCompte(int numCompte, string date1, string date2)
        {
            return Connexion.Lister<CompteModel>(
                "SELECT c.NumCompte, c.GroupeCompte, c.DesignationCompte, m.DateOp, m.NumOperation AS reference, m.Qte, " +
                "m.Entree AS Debit, m.Sortie AS Credit, " +
                "(SELECT TOTAL(Sortie) - TOTAL(Entree) FROM tMvtComptes WHERE NumCompte = @numCompte AND DateOp < @date1) AS Solde " +
                "FROM tMvtComptes m JOIN tComptes c ON c.NumCompte = m.NumCompte " +
                "WHERE m.NumCompte = @numCompte AND m.DateOp BETWEEN @date1 AND @date2 ORDER BY m.DateOp, m.IdMvtCompte",
                new { numCompte, date1, date2 });
        }

        /// <summary>
        /// For the operations dated in the range that move numCompte, the movements of the other
        /// accounts they move.
        /// </summary>
        public List<CompteModel> LivreDeCaisse(int numCompte, string date1, string date2)
        {
            return Connexion.Lister<CompteModel>(
                "SELECT m.NumCompte, c.GroupeCompte, c.DesignationCompte, o.DateOp, m.NumOperation AS reference, m.Qte, " +
                "m.Entree AS Debit, m.Sortie AS Credit FROM tMvtComptes m " +
                "JOIN tOperations o ON o.NumOperation = m.NumOperation " +
                "LEFT JOIN tComptes c ON c.NumCompte = m.NumCompte " +
                "WHERE o.DateOp BETWEEN @date1 AND @date2 AND m.NumCompte <> @numCompte " +
                "AND m.NumOperation IN (SELECT NumOperation FROM tMvtComptes WHERE NumCompte = @numCompte) " +
                "ORDER BY o.DateOp, m.IdMvtCompte",
                new { numCompte, date1, date2 });
        }
    }
}
