/*
 * Code-behind for the comment list control; it only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Frame.Area.CarData.View
{
    /// <summary>
    /// CommentList.xaml 的交互逻辑
    /// </summary>
    public partial class CommentList : UserControl
    {
        public CommentList()
        {
            InitializeComponent();
        }
    }
}
