using System.Collections.Generic;

namespace Kp_ShopLibrary.tStocks
{
    public class StockDataAccess
    {
        public List<StockModel> listeStock()
        {
            return Connexion.Lister<StockModel>("SELECT * FROM tStocks ORDER BY IdArticle");
        }

        public List<StockModel> listStockVente()
        {
            return Connexion.Lister<StockModel>("SELECT * FROM tStocks ORDER BY DesegnationArticle");
        }

        /// <summary>
        /// The article with this barcode, or an empty model (BarCode null) when there is none.
        /// </summary>
        public StockModel SearChCodeBar(string codeBar)
        {
            return Connexion.Lire<StockModel>(
                "SELECT * FROM tStocks WHERE BarCode = @codeBar", new { codeBar });
        }

        /// <summary>
        /// Stores the article under the code "ART" + its new IdArticle, which is never reused.
        /// </summary>
        public void AjouterArticle(StockModel article)
        {
            Connexion.Executer(
                "INSERT INTO tStocks (DesegnationArticle, CategorieArticle, PrixAchat, PrixVente, QteEnDet, Compte, Solde, " +
                "CodeDepartement, CreeerPar, UniteEngro, UiniteEnDetaille, Critique, Enstock, indicateur, BarCode) " +
                "VALUES (@DesegnationArticle, @CategorieArticle, @PrixAchat, @PrixVente, @QteEnDet, @Compte, @Solde, " +
                "@CodeDepartement, @CreeerPar, @UniteEngro, @UiniteEnDetaille, @Critique, @Enstock, @indicateur, @BarCode); " +
                "UPDATE tStocks SET CodeArticle = 'ART' || IdArticle WHERE IdArticle = last_insert_rowid()",
                article);
        }

        /// <summary>
        /// Updates by CodeArticle every field the edit window sends, the barcode aside, and returns
        /// the number of rows changed.
        /// </summary>
        public int ModifierArticle(StockModel article)
        {
            return Connexion.Executer(
                "UPDATE tStocks SET DesegnationArticle = @DesegnationArticle, CategorieArticle = @CategorieArticle, " +
                "PrixAchat = @PrixAchat, PrixVente = @PrixVente, QteEnDet = @QteEnDet, Compte = @Compte, Solde = @Solde, " +
                "CodeDepartement = @CodeDepartement, CreeerPar = @CreeerPar, UniteEngro = @UniteEngro, " +
                "UiniteEnDetaille = @UiniteEnDetaille, Critique = @Critique, Enstock = @Enstock, indicateur = @indicateur " +
                "WHERE CodeArticle = @CodeArticle",
                article);
        }

        public void SupprimerArticle(List<StockModel> list)
        {
            Connexion.Executer("DELETE FROM tStocks WHERE IdArticle = @IdArticle", list);
        }

        /// <summary>
        /// One row per article moved in the depot: Enstock = quantity in hand, Solde = stock value.
        /// </summary>
        public List<StockModel> mvtStockParDepot(string codeDepot)
        {
            return Connexion.Lister<StockModel>(
                "SELECT s.IdArticle, s.CodeArticle, s.DesegnationArticle, s.PrixAchat, s.PrixVente, " +
                "TOTAL(m.QteEntree) - TOTAL(m.QteSortie) AS Enstock, TOTAL(m.Entree) - TOTAL(m.Sortie) AS Solde " +
                "FROM tMvtStocks m JOIN tStocks s ON s.CodeArticle = m.CodeArticle " +
                "WHERE m.CodeDepot = @codeDepot GROUP BY s.CodeArticle ORDER BY s.DesegnationArticle",
                new { codeDepot });
        }
    }
}
