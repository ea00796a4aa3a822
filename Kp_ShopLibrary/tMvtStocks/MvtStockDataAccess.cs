using Dapper;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;
using System.Linq;

namespace Kp_ShopLibrary.tMvtStocks
{
    public class MvtStockDataAccess
    {
        /// <summary>
        /// Stores the movement dated today.
        /// </summary>
        public void AjouterMvtStock(MvtStockModel mvt)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                connexion.Execute(
                    "INSERT INTO tMvtStocks (NumOperation, CodeArticle, QteEntree, QteSortie, Entree, Sortie, QteEntreeAchat, " +
                    "QteSortieVente, SommeAchat, SommeVente, Achat, Vente, CodeDepot, PVentUN, PR, RefComptabilite, DateOp) " +
                    "VALUES (@NumOperation, @CodeArticle, @QteEntree, @QteSortie, @Entree, @Sortie, @QteEntreeAchat, " +
                    "@QteSortieVente, @SommeAchat, @SommeVente, @Achat, @Vente, @CodeDepot, @PVentUN, @PR, @RefComptabilite, date('now', 'localtime'))",
                    mvt);
            }
        }

        public List<MvtStockModel> listMvtStock(string numOperation)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Query<MvtStockModel>(
                    "SELECT m.*, s.DesegnationArticle AS DesignationArticle FROM tMvtStocks m " +
                    "LEFT JOIN tStocks s ON s.CodeArticle = m.CodeArticle WHERE m.NumOperation = @numOperation ORDER BY m.IdMvtStock",
                    new { numOperation }).ToList();
            }
        }

        /// <summary>
        /// The number the next stock movement takes, 1 on an empty table.
        /// </summary>
        public int getNouveauMvtStock()
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.ExecuteScalar<int>(
                    "SELECT COALESCE((SELECT seq FROM sqlite_sequence WHERE name = 'tMvtStocks'), 0) + 1");
            }
        }

        public void SupprimerMvtStockDeOperation(string numOperation)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                connexion.Execute("DELETE FROM tMvtStocks WHERE NumOperation = @numOperation", new { numOperation });
            }
        }
    }
}
