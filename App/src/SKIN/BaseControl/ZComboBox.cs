/*
 * Combo box that adds CornerRadius and Watermark dependency properties, which this class stores
 * but never reads itself. It points its default style key at its own type, so WPF looks for a
 * theme style keyed to ZComboBox instead of the stock ComboBox style.
 */
using System.Windows;

namespace SKIN.BaseControl
{
    public class ZComboBox : System.Windows.Controls.ComboBox
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register
            ("CornerRadius", typeof(CornerRadius), typeof(ZComboBox), new FrameworkPropertyMetadata(new CornerRadius()));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(ZComboBox), new PropertyMetadata(null));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Height of the drop-down list (the stock MaxDropDownHeight).
        /// </summary>
        public double DropDownHeight
        {
            get { return MaxDropDownHeight; }
            set { MaxDropDownHeight = value; }
        }

        public string Watermark
        {
            set { this.SetValue(WatermarkProperty, value); }
            get { return (string)this.GetValue(WatermarkProperty); }
        }

        /// <summary>
        /// Runs once per type, before any instance, so every ZComboBox uses the style keyed by its
        /// type unless one is set explicitly.
        /// </summary>
        static ZComboBox()
        {
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata(typeof(ZComboBox));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZComboBox), metadata);
        }

        /// <summary>
        /// Reads the bound items again (the list the combo box drops down).
        /// </summary>
        public void ComboDataLoad()
        {
            GetBindingExpression(ItemsSourceProperty)?.UpdateTarget();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public ZComboBox()
        {
        }
    }   
}
