/*
 * Lists every depot in tDepots, ordered by code, through the shared Connexion helper.
 */
using System.Collections.Generic;

namespace Kp_ShopLibrary.tDepots
{
    public class DepotDataAccess
    {
        public List<DepotModel> listDepot()
        {
            return Connexion.Lister<DepotModel>("SELECT * FROM tDepots ORDER BY CodeDepot");
        }
    }
}
