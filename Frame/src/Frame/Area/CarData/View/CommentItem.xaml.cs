/*
 * Code-behind for a comment item control that exposes a bindable IsChecked flag as a dependency
 * property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Frame.Area.CarData.View
{
    /// <summary>
    /// CommentItem.xaml 的交互逻辑
    /// </summary>
    public partial class CommentItem : UserControl
    {
        /// <summary>
        /// Registered with a default of false, so an item starts unchecked until a binding or
        /// caller sets it.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(CommentItem), new PropertyMetadata(false));

        public CommentItem()
        {
            InitializeComponent();
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }
}
