/*
 * A user control whose constructor only builds its XAML layout of named border, checkbox and text
 * panels.
 */
using System.Windows;
using System.Windows.Controls;
using Business.Entity;

namespace Frame.Area.CarData.View
{
    public partial class CarInfoUserCtrl : UserControl
    {
        public CarInfoUserCtrl()
        {
            InitializeComponent();
        }
    }
}
