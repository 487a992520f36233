/*
 * User control that loads its XAML layout when constructed and carries a plain settable
 * ShowAllStores flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Device.Location;

namespace JallaVel
{
    public partial class StoresListBox : UserControl
    {
        public StoresListBox()
        {
            InitializeComponent();
        }

        public bool ShowAllStores { get; set; }
    }
}
