/*
 * Empty view model; property change notification is inherited from principalViewModel.
 */
namespace Kp_Shop.ViewModels
{
    class fournisseurViewModel:principalViewModel
    {
        public fournisseurViewModel()
        {
        }
    }
}
