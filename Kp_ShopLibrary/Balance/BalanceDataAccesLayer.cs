using System.Collections.Generic;

namespace Kp_ShopLibrary.Balance
{
    public class BalanceDataAccesLayer
    {
        /// <summary>
        /// One row per account group that holds an account, ascending.
        /// </summary>
        public List<BalanceModel> ListeBalanceDeGroupeDeCompte()
        {
            return Connexion.Lister<BalanceModel>("SELECT DISTINCT GroupeCompte FROM tComptes ORDER BY GroupeCompte");
        }
    }
}
