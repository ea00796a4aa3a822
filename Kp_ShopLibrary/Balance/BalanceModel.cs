/*
 * One account group number, one row of the balance's group list.
 */
namespace Kp_ShopLibrary.Balance
{
    public class BalanceModel
    {
        public int GroupeCompte { get; set; }
    }
}
