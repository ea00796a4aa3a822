using Dapper;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Kp_ShopLibrary
{
    /// <summary>
    /// The database the data layer works on. The schema (Schema.sql, embedded) runs on the first
    /// connection to each database, creating the tables and seed rows that are missing.
    /// Every row written is dated today as "yyyy-MM-dd" text (SQLite's date('now', 'localtime')).
    /// </summary>
    public static class Connexion
    {
        public static string ChaineDeConnexion = "Data Source=Kp_Shop.db";

        private static string baseCreee = "";

        public static SqliteConnection Ouvrir()
        {
            SqliteConnection connexion = new SqliteConnection(ChaineDeConnexion);
            connexion.Open();
            if (baseCreee != ChaineDeConnexion)
            {
                using (Stream schema = typeof(Connexion).Assembly.GetManifestResourceStream("Kp_ShopLibrary.Schema.sql"))
                using (StreamReader lecteur = new StreamReader(schema))
                {
                    connexion.Execute(lecteur.ReadToEnd());
                }
                baseCreee = ChaineDeConnexion;
            }
            return connexion;
        }

        public static List<T> Lister<T>(string sql, object parametres = null)
        {
            using (SqliteConnection connexion = Ouvrir())
            {
                return connexion.Query<T>(sql, parametres).ToList();
            }
        }

        /// <summary>
        /// The first row, or an empty model when there is none.
        /// </summary>
        public static T Lire<T>(string sql, object parametres) where T : new()
        {
            using (SqliteConnection connexion = Ouvrir())
            {
                return connexion.QueryFirstOrDefault<T>(sql, parametres) ?? new T();
            }
        }

        public static T Valeur<T>(string sql, object parametres = null)
        {
            using (SqliteConnection connexion = Ouvrir())
            {
                return connexion.ExecuteScalar<T>(sql, parametres);
            }
        }

        /// <summary>
        /// Runs the statement (once per item when parametres is a list) and returns the rows changed.
        /// </summary>
        public static int Executer(string sql, object parametres)
        {
            using (SqliteConnection connexion = Ouvrir())
            {
                return connexion.Execute(sql, parametres);
            }
        }
    }
}
