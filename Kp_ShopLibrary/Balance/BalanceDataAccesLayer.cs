using Dapper;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;
using System.Linq;

namespace Kp_ShopLibrary.Balance
{
    public class BalanceDataAccesLayer
    {
        /// <summary>
        /// One row per account group that holds an account, ascending.
        /// </summary>
        public List<BalanceModel> ListeBalanceDeGroupeDeCompte()
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Query<BalanceModel>("SELECT DISTINCT GroupeCompte FROM tComptes ORDER BY GroupeCompte").ToList();
            }
        }
    }
}
