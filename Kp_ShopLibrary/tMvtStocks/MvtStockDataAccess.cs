/*
 * Stores, lists and deletes stock movements in tMvtStocks through Connexion, each call opening its
 * own connection. listMvtStock joins tStocks to fill DesignationArticle, and getNouveauMvtStock
 * reads the table's autoincrement counter rather than counting rows.
 */
using System.Collections.Generic;

namespace Kp_ShopLibrary.tMvtStocks
{
    public class MvtStockDataAccess
    {
        /// <summary>
        /// Stores the movement dated today.
        /// </summary>
        public void AjouterMvtStock(MvtStockModel mvt)
        {
            Connexion.Executer(
                "INSERT INTO tMvtStocks (NumOperation, CodeArticle, QteEntree, QteSortie, Entree, Sortie, QteEntreeAchat, " +
                "QteSortieVente, SommeAchat, SommeVente, Achat, Vente, CodeDepot, PVentUN, PR, RefComptabilite, DateOp) " +
                "VALUES (@NumOperation, @CodeArticle, @QteEntree, @QteSortie, @Entree, @Sortie, @QteEntreeAchat, " +
                "@QteSortieVente, @SommeAchat, @SommeVente, @Achat, @Vente, @CodeDepot, @PVentUN, @PR, @RefComptabilite, date('now', 'localtime'))",
                mvt);
        }

        public List<MvtStockModel> listMvtStock(string numOperation)
        {
            // The LEFT JOIN keeps a movement whose article is gone, with DesignationArticle null;
            // rows come in insertion order by IdMvtStock.
            return Connexion.Lister<MvtStockModel>(
                "SELECT m.*, s.DesegnationArticle AS DesignationArticle FROM tMvtStocks m " +
                "LEFT JOIN tStocks s ON s.CodeArticle = m.CodeArticle WHERE m.NumOperation = @numOperation ORDER BY m.IdMvtStock",
                new { numOperation });
        }

        /// <summary>
        /// The number the next stock movement takes, 1 on an empty table.
        /// </summary>
        public int getNouveauMvtStock()
        {
            // sqlite_sequence holds the highest id an AUTOINCREMENT table has issued and keeps it
            // after deletes; with no row for tMvtStocks the COALESCE gives 0 + 1.
            return Connexion.Valeur<int>(
                "SELECT COALESCE((SELECT seq FROM sqlite_sequence WHERE name = 'tMvtStocks'), 0) + 1");
        }

        public void SupprimerMvtStockDeOperation(string numOperation)
        {
            Connexion.Executer("DELETE FROM tMvtStocks WHERE NumOperation = @numOperation", new { numOperation });
        }
    }
}
