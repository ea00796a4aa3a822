/*
 * Plain data holder pairing a debit and a credit account number with their designations and a
 * label.
 */
namespace Kp_Shop.Views
{
    public class ManiereDePayerModel
    {
        public int NumeroCompteDebit { get; set; }
        public int NumeroCompteCredit { get; set; }
        public string DesignationCompteCreditSortie { get; set; }
        public string DesignationCompteDebitEntree { get; set; }
        public string Libelle { get; set; }
    }
}
