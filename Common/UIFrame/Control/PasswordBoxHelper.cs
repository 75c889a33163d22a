/*
 * Makes PasswordBox.Password bindable: the attached Password property follows what the user types
 * (and a value set from the view model is put in the box).
 */
using System.Windows;
using System.Windows.Controls;

namespace Common.UIFrame.Control
{
    public static class PasswordBoxHelper
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached(
            "Password", typeof(string), typeof(PasswordBoxHelper),
            new FrameworkPropertyMetadata(Unset, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordPropertyChanged));

        /// <summary>
        /// Default that no binding gives, so the first bound value (even "" or null) attaches the box.
        /// </summary>
        private const string Unset = "\u0001";

        private static readonly DependencyProperty AttachedProperty = DependencyProperty.RegisterAttached(
            "Attached", typeof(bool), typeof(PasswordBoxHelper), new PropertyMetadata(false));

        public static string GetPassword(DependencyObject d) => (string)d.GetValue(PasswordProperty);

        public static void SetPassword(DependencyObject d, string value) => d.SetValue(PasswordProperty, value);

        private static void OnPasswordPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as PasswordBox;
            if (box == null)
                return;
            if (!(bool)box.GetValue(AttachedProperty))
            {
                box.SetValue(AttachedProperty, true);
                box.PasswordChanged += (s, a) => SetPassword(box, box.Password);
            }
            var value = (string)e.NewValue ?? string.Empty;
            if (box.Password != value)
                box.Password = value;
        }
    }
}
