using Dapper;
using Microsoft.Data.Sqlite;
using System.IO;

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
    }
}
