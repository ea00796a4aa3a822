using Dapper;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;
using System.Linq;

namespace Kp_ShopLibrary.tUtilisateurs
{
    public class UtilisateurDataAccess
    {
        /// <summary>
        /// An empty user when the name and password match no row.
        /// </summary>
        public Utilisateur Connect(string nomUtilisateur, string motDePasse)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.QueryFirstOrDefault<Utilisateur>(
                    "SELECT * FROM tUtilisateurs WHERE NomUtilisateur = @nomUtilisateur AND MotPasseUtilisateur = @motDePasse",
                    new { nomUtilisateur, motDePasse }) ?? new Utilisateur();
            }
        }

        public List<Utilisateur> listeUtilisateur()
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Query<Utilisateur>("SELECT * FROM tUtilisateurs ORDER BY IdUtilisateur").ToList();
            }
        }

        public void AjouterUtilisateur(Utilisateur utilisateur)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                connexion.Execute(
                    "INSERT INTO tUtilisateurs (NomUtilisateur, MotPasseUtilisateur, NiveauUtilisateur, ServiceAffe, Compte, DesignationUt, FonctionUt) " +
                    "VALUES (@NomUtilisateur, @MotPasseUtilisateur, @NiveauUtilisateur, @ServiceAffe, @Compte, @DesignationUt, @FonctionUt)",
                    utilisateur);
            }
        }

        /// <summary>
        /// Updates the row with utilisateur.IdUtilisateur and returns the number of rows changed.
        /// </summary>
        public int ModifierUtililisateur(Utilisateur utilisateur)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Execute(
                    "UPDATE tUtilisateurs SET NomUtilisateur = @NomUtilisateur, MotPasseUtilisateur = @MotPasseUtilisateur, " +
                    "NiveauUtilisateur = @NiveauUtilisateur, ServiceAffe = @ServiceAffe, Compte = @Compte, " +
                    "DesignationUt = @DesignationUt, FonctionUt = @FonctionUt WHERE IdUtilisateur = @IdUtilisateur",
                    utilisateur);
            }
        }

        public void SupprimerUtilisateur(List<Utilisateur> list)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                connexion.Execute("DELETE FROM tUtilisateurs WHERE IdUtilisateur = @IdUtilisateur", list);
            }
        }
    }
}
