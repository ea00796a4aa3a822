/*
 * One depot, carrying only its code as read from tDepots.
 */
namespace Kp_ShopLibrary.tDepots
{
    public class DepotModel
    {
        public string CodeDepot { get; set; }
    }
}
