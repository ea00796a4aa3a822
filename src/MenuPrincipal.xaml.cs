/*
 * Page whose code-behind only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Kp_Shop
{
    public partial class MenuPrincipal : Page
    {
        public MenuPrincipal()
        {
            InitializeComponent();
        }   
    }
}
