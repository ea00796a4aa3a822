/*
 * One article row of tStocks, which AjouterArticle stores and the stock lists read back; the
 * database sets CodeArticle as ART plus IdArticle, so a model built in code has none until it is
 * read again.
 */
namespace Kp_ShopLibrary.tStocks
{
    /// <summary>
    /// An article. In mvtStockParDepot, Enstock is the quantity in hand and Solde the stock value.
    /// </summary>
    public class StockModel
    {
        public int IdArticle { get; set; }
        public string CodeArticle { get; set; }
        public string DesegnationArticle { get; set; }
        public int CategorieArticle { get; set; }
        public double PrixAchat { get; set; }
        public double PrixVente { get; set; }
        public double QteEnDet { get; set; }
        public int Compte { get; set; }
        public double Solde { get; set; }
        public string CodeDepartement { get; set; }
        public string CreeerPar { get; set; }
        public string UniteEngro { get; set; }
        public string UiniteEnDetaille { get; set; }
        public int Critique { get; set; }
        public double Enstock { get; set; }
        public int indicateur { get; set; }
        public string BarCode { get; set; }
    }
}
