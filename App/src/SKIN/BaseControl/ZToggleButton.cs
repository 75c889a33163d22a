/*
 * A ToggleButton with a CornerRadius property that defaults to 6, using its own default style
 * instead of the ToggleButton one.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;

namespace SKIN.BaseControl
{
    public class ZToggleButton : ToggleButton
    {
        public static readonly DependencyProperty CornerRadiusProperty =
     DependencyProperty.Register(
         "CornerRadius",
         typeof(CornerRadius),
         typeof(ZToggleButton),
         new PropertyMetadata(new CornerRadius(6)));



        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Keys the default style lookup to ZToggleButton.
        /// </summary>
        static ZToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
               typeof(ZToggleButton),
               new FrameworkPropertyMetadata(typeof(ZToggleButton))
           );
        }


    }


}
