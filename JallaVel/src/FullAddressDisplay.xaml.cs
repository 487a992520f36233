/*
 * Code-behind for a user control whose content comes entirely from its XAML, loaded by
 * InitializeComponent.
 */
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Controls;

namespace JallaVel
{
    public partial class FullAddressDisplay : UserControl
    {
        public FullAddressDisplay()
        {
            InitializeComponent();
        }
    }
}
