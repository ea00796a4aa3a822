using Dapper;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;
using System.Linq;

namespace Kp_ShopLibrary.tDepots
{
    public class DepotDataAccess
    {
        public List<DepotModel> listDepot()
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                return connexion.Query<DepotModel>("SELECT * FROM tDepots ORDER BY CodeDepot").ToList();
            }
        }
    }
}
