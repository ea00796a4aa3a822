/*
 * Reads and writes users in tUtilisateurs through Connexion. Connect looks up a name and password
 * pair, and update and delete find rows by IdUtilisateur, which the database assigns on insert.
 */
using System.Collections.Generic;

namespace Kp_ShopLibrary.tUtilisateurs
{
    public class UtilisateurDataAccess
    {
        /// <summary>
        /// An empty user when the name and password match no row.
        /// </summary>
        public Utilisateur Connect(string nomUtilisateur, string motDePasse)
        {
            // Lire falls back to new Utilisateur(), so callers check for IdUtilisateur 0 or a null
            // name, never a null reference; with several matching rows the first is returned.
            return Connexion.Lire<Utilisateur>(
                "SELECT * FROM tUtilisateurs WHERE NomUtilisateur = @nomUtilisateur AND MotPasseUtilisateur = @motDePasse",
                new { nomUtilisateur, motDePasse });
        }

        public List<Utilisateur> listeUtilisateur()
        {
            return Connexion.Lister<Utilisateur>("SELECT * FROM tUtilisateurs ORDER BY IdUtilisateur");
        }

        public void AjouterUtilisateur(Utilisateur utilisateur)
        {
            Connexion.Executer(
                "INSERT INTO tUtilisateurs (NomUtilisateur, MotPasseUtilisateur, NiveauUtilisateur, ServiceAffe, Compte, DesignationUt, FonctionUt) " +
                "VALUES (@NomUtilisateur, @MotPasseUtilisateur, @NiveauUtilisateur, @ServiceAffe, @Compte, @DesignationUt, @FonctionUt)",
                utilisateur);
        }

        /// <summary>
        /// Updates the row with utilisateur.IdUtilisateur and returns the number of rows changed.
        /// </summary>
        public int ModifierUtililisateur(Utilisateur utilisateur)
        {
            // Every column is overwritten from the model, so a field left null clears the stored
            // value; 0 means no row had that IdUtilisateur.
            return Connexion.Executer(
                "UPDATE tUtilisateurs SET NomUtilisateur = @NomUtilisateur, MotPasseUtilisateur = @MotPasseUtilisateur, " +
                "NiveauUtilisateur = @NiveauUtilisateur, ServiceAffe = @ServiceAffe, Compte = @Compte, " +
                "DesignationUt = @DesignationUt, FonctionUt = @FonctionUt WHERE IdUtilisateur = @IdUtilisateur",
                utilisateur);
        }

        public void SupprimerUtilisateur(List<Utilisateur> list)
        {
            // Dapper runs the DELETE once per user in the list; an empty list deletes nothing.
            Connexion.Executer("DELETE FROM tUtilisateurs WHERE IdUtilisateur = @IdUtilisateur", list);
        }
    }
}
