namespace Kp_ShopLibrary.Comptabilite
{
    /// <summary>
    /// One accounting entry: Montant debits one account and credits another.
    /// </summary>
    public class OperationComptableModel
    {
        public double Montant { get; set; }
        public string NumCompteDebitEntree { get; set; }
        public string NumCompteCreditSortie { get; set; }
        public string DesignationCompteDebitEntree { get; set; }
        public string DesignationCompteCreditSortie { get; set; }
        public double Qte { get; set; }
        public string Libelle { get; set; }
        public string NumOperation { get; set; }
    }
}
