
namespace Kp_Shop.Views
{
    /// <summary>
    /// Contract for views that fill a DataGrid and show the user list.
    /// </summary>
    interface desplay
    {
        /**
         * affiche les unites dans le dataGrid
         */
        public void desplayData();
        public void ShowUtilisateurs();
    }
}
