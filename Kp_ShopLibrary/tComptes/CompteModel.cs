namespace Kp_ShopLibrary.tComptes
{
    /// <summary>
    /// An account. Solde, Debit, Credit, DateOp, reference and Qte are filled by the reports only.
    /// </summary>
    public class CompteModel
    {
        public int NumCompte { get; set; }
        public int GroupeCompte { get; set; }
        public string DesignationCompte { get; set; }
        public string CreerPar { get; set; }
        public int Activer { get; set; }
        public double Solde { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public string DateOp { get; set; }
        public string reference { get; set; }
        public int Qte { get; set; }
    }
}
