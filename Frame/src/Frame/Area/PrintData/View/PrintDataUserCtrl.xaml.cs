/*
 * Code-behind for a user control whose markup is one empty Grid; its constructor only loads that
 * markup and adds nothing else.
 */
#region Using Directives

using Common.UIFrame.View;
using Common.UIFrame.Flow;

using System.Windows;
using System.Windows.Controls;

#endregion Using Directives

namespace Frame.Area.PrintData.View
{
    public partial class PrintDataUserCtrl : UserControl
    {
        public PrintDataUserCtrl()
        {
            InitializeComponent();
        }
    }
}
