namespace Kp_ShopLibrary.tOperations
{
    /// <summary>
    /// An operation. Sortie and SommeVente are filled by listOperationsTotal only.
    /// </summary>
    public class OperationModel
    {
        public string NumOperation { get; set; }
        public string Libelle { get; set; }
        public string NomUt { get; set; }
        public string CodeEtatdeBesoin { get; set; }
        public string DateOp { get; set; }
        public double Sortie { get; set; }
        public double SommeVente { get; set; }
    }
}
