/*
 * Carries one sale line: article name, code and barcode, buy and sell prices, quantity, a row
 * number, two subtotals and a selection flag.
 */
namespace Kp_Shop.Views
{
    public class PayModel
    {
        public string designation { get; set; }
        public double PrixAchat { get; set; }
        public int Qte { get; set; }
        public double PrixVente { get; set; }
        public string codeArticle { get; set; }
        public string BarCode { get; set; }
        public int numero { get; set; }
        public double sousTotal { get; set; }
        public double sousTotalAchat { get; set; }
        public bool isItemSelected { get; set; }
    } 
}
