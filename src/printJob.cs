/*
 * Declares an empty PrintJob class with no members or behavior.
 */
using System.Printing;
using System.Windows.Controls;
using System.Windows;

namespace Kp_Shop
{
    class PrintJob
    {
    }
}
