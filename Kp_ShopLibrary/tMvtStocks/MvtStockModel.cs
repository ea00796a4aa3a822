/*
 * One stock movement row of tMvtStocks with quantities and amounts as doubles; the stock reports
 * take QteEntree minus QteSortie as the quantity and Entree minus Sortie as the value.
 */
namespace Kp_ShopLibrary.tMvtStocks
{
    /// <summary>
    /// A stock movement. DesignationArticle, Enstock and Solde are filled by the reports only.
    /// </summary>
    public class MvtStockModel
    {
        public string NumOperation { get; set; }
        public string CodeArticle { get; set; }
        public double QteEntree { get; set; }
        public double QteSortie { get; set; }
        /// <summary>
        /// Entree and Sortie are at purchase price: selling 2 units bought at 3 records Sortie 6,
        /// whatever the selling price.
        /// </summary>
        public double Entree { get; set; }
        public double Sortie { get; set; }
        public double QteEntreeAchat { get; set; }
        public double QteSortieVente { get; set; }
        public double SommeAchat { get; set; }
        public double SommeVente { get; set; }
        public double Achat { get; set; }
        public double Vente { get; set; }
        public string CodeDepot { get; set; }
        public double PVentUN { get; set; }
        public double PR { get; set; }
        public string RefComptabilite { get; set; }
        public string DesignationArticle { get; set; }
        public double Enstock { get; set; }
        public double Solde { get; set; }
    }
}
