/*
 * Adds, lists, totals and deletes operations in tOperations through Connexion. The database
 * assigns an operation's number on insert, and it comes back as a string that callers then put on
 * the stock and account movements of that operation.
 */
using System.Collections.Generic;

namespace Kp_ShopLibrary.tOperations
{
    public class OperationDataAccessLayer
    {
        /// <summary>
        /// Stores the operation dated today and returns its new number.
        /// </summary>
        public string AjouterOperation(OperationModel operation)
        {
            // Both statements run on one connection, so last_insert_rowid returns this insert's
            // rowid; it comes back as a long and is turned into text.
            return Connexion.Valeur<long>(
                "INSERT INTO tOperations (Libelle, NomUt, CodeEtatdeBesoin, DateOp) VALUES (@Libelle, @NomUt, @CodeEtatdeBesoin, date('now', 'localtime')); " +
                "SELECT last_insert_rowid()",
                operation).ToString();
        }

        public List<OperationModel> listOperations(string date1, string date2)
        {
            return Connexion.Lister<OperationModel>(
                "SELECT * FROM tOperations WHERE DateOp BETWEEN @date1 AND @date2 ORDER BY NumOperation",
                new { date1, date2 });
        }

        /// <summary>
        /// Per operation in the range that has stock movements, the sums of their Sortie and
        /// SommeVente.
        /// </summary>
        public List<OperationModel> listOperationsTotal(string date1, string date2)
        {
            // The inner JOIN drops operations without stock movements; an operation with two lines
            // of Sortie 6 and 4 reports 10.
            return Connexion.Lister<OperationModel>(
                "SELECT o.NumOperation, TOTAL(m.Sortie) AS Sortie, TOTAL(m.SommeVente) AS SommeVente FROM tOperations o " +
                "JOIN tMvtStocks m ON m.NumOperation = o.NumOperation WHERE o.DateOp BETWEEN @date1 AND @date2 " +
                "GROUP BY o.NumOperation ORDER BY o.NumOperation",
                new { date1, date2 });
        }

        public void SupprimerOperation(string numOperation)
        {
            Connexion.Executer("DELETE FROM tOperations WHERE NumOperation = @numOperation", new { numOperation });
        }
    }
}
