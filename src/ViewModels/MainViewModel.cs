/*
 * Holds the view model now shown, starting with venteProductsViewModel. UpdateViewCommand gets
 * this instance so it can set SelectedViewModel, whose setter raises a change notification on
 * every assignment.
 */
using Kp_Shop.Commands;
using System.Windows.Input;

namespace Kp_Shop.ViewModels
{
    public class MainViewModel : principalViewModel
    {
        private principalViewModel _selectedViewModel = new venteProductsViewModel();

        public principalViewModel SelectedViewModel
        {
            get { return _selectedViewModel; }
            set { _selectedViewModel = value;
                OnPropertyChanged("SelectedViewModel");
            }
        }

        public ICommand UpdateViewCommand { get; set; }
        public MainViewModel()
        {
            UpdateViewCommand = new UpdateViewCommand(this);
        }

        

    }
}
