/*
 * One user row of tUtilisateurs; Connect returns one with IdUtilisateur 0 and null names when
 * nothing matches.
 */
namespace Kp_ShopLibrary.tUtilisateurs
{
    public class Utilisateur
    {
        public int IdUtilisateur { get; set; }
        public string NomUtilisateur { get; set; }
        public string MotPasseUtilisateur { get; set; }
        public string NiveauUtilisateur { get; set; }
        public string ServiceAffe { get; set; }
        public int Compte { get; set; }
        public string DesignationUt { get; set; }
        public string FonctionUt { get; set; }
    }
}
