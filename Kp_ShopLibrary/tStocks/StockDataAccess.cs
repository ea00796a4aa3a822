using Dapper;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;
using System.Linq;

namespace Kp_ShopLibrary.tStocks
{
    public class StockDataAccess
    {
        public List<StockModel> listeStock()
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Query<StockModel>("SELECT * FROM tStocks ORDER BY IdArticle").ToList();
            }
        }

        public List<StockModel> listStockVente()
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Query<StockModel>("SELECT * FROM tStocks ORDER BY DesegnationArticle").ToList();
            }
        }

        /// <summary>
        /// The article with this barcode, or an empty model (BarCode null) when there is none.
        /// </summary>
        public StockModel SearChCodeBar(string codeBar)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.QueryFirstOrDefault<StockModel>(
                    "SELECT * FROM tStocks WHERE BarCode = @codeBar", new { codeBar }) ?? new StockModel();
            }
        }

        /// <summary>
        /// Stores the article under the code "ART" + its new IdArticle, which is never reused.
        /// </summary>
        public void AjouterArticle(StockModel article)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                connexion.Execute(
                    "INSERT INTO tStocks (DesegnationArticle, CategorieArticle, PrixAchat, PrixVente, QteEnDet, Compte, Solde, " +
                    "CodeDepartement, CreeerPar, UniteEngro, UiniteEnDetaille, Critique, Enstock, indicateur, BarCode) " +
                    "VALUES (@DesegnationArticle, @CategorieArticle, @PrixAchat, @PrixVente, @QteEnDet, @Compte, @Solde, " +
                    "@CodeDepartement, @CreeerPar, @UniteEngro, @UiniteEnDetaille, @Critique, @Enstock, @indicateur, @BarCode); " +
                    "UPDATE tStocks SET CodeArticle = 'ART' || IdArticle WHERE IdArticle = last_insert_rowid()",
                    article);
            }
        }

        /// <summary>
        /// Updates by CodeArticle every field the edit window sends, the barcode aside, and returns
        /// the number of rows changed.
        /// </summary>
        public int ModifierArticle(StockModel article)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Execute(
                    "UPDATE tStocks SET DesegnationArticle = @DesegnationArticle, CategorieArticle = @CategorieArticle, " +
                    "PrixAchat = @PrixAchat, PrixVente = @PrixVente, QteEnDet = @QteEnDet, Compte = @Compte, Solde = @Solde, " +
                    "CodeDepartement = @CodeDepartement, CreeerPar = @CreeerPar, UniteEngro = @UniteEngro, " +
                    "UiniteEnDetaille = @UiniteEnDetaille, Critique = @Critique, Enstock = @Enstock, indicateur = @indicateur " +
                    "WHERE CodeArticle = @CodeArticle",
                    article);
            }
        }

        public void SupprimerArticle(List<StockModel> list)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                connexion.Execute("DELETE FROM tStocks WHERE IdArticle = @IdArticle", list);
            }
        }

        /// <summary>
        /// One row per article moved in the depot: Enstock = quantity in hand, Solde = stock value.
        /// </summary>
        public List<StockModel> mvtStockParDepot(string codeDepot)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Query<StockModel>(
                    "SELECT s.IdArticle, s.CodeArticle, s.DesegnationArticle, s.PrixAchat, s.PrixVente, " +
                    "TOTAL(m.QteEntree) - TOTAL(m.QteSortie) AS Enstock, TOTAL(m.Entree) - TOTAL(m.Sortie) AS Solde " +
                    "FROM tMvtStocks m JOIN tStocks s ON s.CodeArticle = m.CodeArticle " +
                    "WHERE m.CodeDepot = @codeDepot GROUP BY s.CodeArticle ORDER BY s.DesegnationArticle",
                    new { codeDepot }).ToList();
            }
        }
    }
}
