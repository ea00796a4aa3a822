namespace Kp_ShopLibrary.tMvtComptes
{
    /// <summary>
    /// An account movement: Entree is the debit, Sortie the credit.
    /// </summary>
    public class MvtCompteModel
    {
        public string NumOperation { get; set; }
        public int NumCompte { get; set; }
        public string LibeleDeCompte { get; set; }
        public string Details { get; set; }
        public int Qte { get; set; }
        public double Entree { get; set; }
        public double Sortie { get; set; }
        public string CodeLibele { get; set; }
    }
}
