/*
 * Code-behind for a print data view whose markup puts a DListButton menu row on top and a
 * ContentControl filling the rest; the constructor only loads that markup.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using System.Windows.Interop;
using LangRD;

#endregion Using Directives

namespace Frame.Area.PrintData.View
{
    public partial class PrintDataDefaultView : System.Windows.Controls.UserControl
    {
        public PrintDataDefaultView()
        {
            InitializeComponent();
        }

        private void listBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
    }
}
