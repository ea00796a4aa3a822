using System.Collections.Generic;

namespace Kp_ShopLibrary.tMvtStocks
{
    public class OperationStockDataAceesLayer
    {
        /// <summary>
        /// The stock card: the article's movements in the depot dated in the range, oldest first.
        /// Enstock and Solde, the same on every row, are its quantity in hand and stock value over
        /// all its movements in the depot up to date2.
        /// </summary>
        public List<MvtStockModel> lilsteFicheDeStovk(string codeArticle, string codeDepot, string date1, string date2)
        {
            return Connexion.Lister<MvtStockModel>(
                "SELECT m.*, s.DesegnationArticle AS DesignationArticle, t.Enstock, t.Solde FROM tMvtStocks m " +
                "LEFT JOIN tStocks s ON s.CodeArticle = m.CodeArticle, " +
                "(SELECT TOTAL(QteEntree) - TOTAL(QteSortie) AS Enstock, TOTAL(Entree) - TOTAL(Sortie) AS Solde FROM tMvtStocks " +
                "WHERE CodeArticle = @codeArticle AND CodeDepot = @codeDepot AND DateOp <= @date2) t " +
                "WHERE m.CodeArticle = @codeArticle AND m.CodeDepot = @codeDepot AND m.DateOp BETWEEN @date1 AND @date2 " +
                "ORDER BY m.DateOp, m.IdMvtStock",
                new { codeArticle, codeDepot, date1, date2 });
        }
    }
}
