/*
 * Code-behind for a stacked panel of named border, text and grid elements; it only loads markup.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;

#endregion Using Directives
namespace Frame.Area.PrintData.View
{
    public partial class PrintDataInfo : UserControl
    {
        public PrintDataInfo()
        {
            InitializeComponent();
        }
    }
}
