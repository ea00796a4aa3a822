/*
 * Base view model implementing INotifyPropertyChanged. Subclasses pass a property name to
 * OnPropertyChanged, which raises PropertyChanged only when a handler is attached.
 */
using System.ComponentModel;

namespace Kp_Shop.ViewModels
{
    public class principalViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
