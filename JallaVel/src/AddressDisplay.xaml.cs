/*
 * User control whose code-behind adds one bindable bool, DisplayFullAddress, that its XAML and
 * callers can set.
 */
using System.Windows;
using System.Windows.Controls;

namespace JallaVel
{
    public partial class AddressDisplay : UserControl
    {
        /// <summary>
        /// Registered dependency property that backs DisplayFullAddress and defaults to false when
        /// nothing sets it.
        /// </summary>
        public static readonly DependencyProperty DisplayFullAddressProperty =
            DependencyProperty.Register("DisplayFullAddress", typeof(bool), typeof(AddressDisplay), new PropertyMetadata(false));

        public AddressDisplay()
        {
            InitializeComponent();
        }

        public bool DisplayFullAddress
        {
            get { return (bool)GetValue(DisplayFullAddressProperty); }
            set { SetValue(DisplayFullAddressProperty, value);}
        }
    }
}
