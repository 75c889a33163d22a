/*
 * Text box that can restrict input with a regular expression and keep single-line boxes free of
 * line breaks. The constructor registers a paste handler, and both typed and pasted text go
 * through Limit, which accepts anything when LimitRegexs is empty and otherwise needs
 * Regex.IsMatch to succeed.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SKIN.BaseControl
{
    public class TextBoxEx : TextBox
    {
        public static readonly DependencyProperty LimitRegexsProperty = DependencyProperty.Register
            ("LimitRegexs", typeof(string), typeof(TextBoxEx), new PropertyMetadata(null));

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register
            ("CornerRadius", typeof(CornerRadius), typeof(TextBoxEx), new FrameworkPropertyMetadata(new CornerRadius()));
        public TextBoxEx()
        {
            DataObject.AddPastingHandler(this, OnPaste);
        }

        public string LimitRegexs
        {
            get { return (string)this.GetValue(LimitRegexsProperty); }
            set { this.SetValue(LimitRegexsProperty, value); }
        }

        public CornerRadius CornerRadius 
        {
            get => (CornerRadius)this.GetValue(CornerRadiusProperty); 
            set => this.SetValue(CornerRadiusProperty,value);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            base.OnPreviewTextInput(e);
            
            // Enter arrives as "\r" text input, so a box that does not accept returns drops it
            // here.
            if (this.AcceptsReturn == false && e.Text == "\r")
            {
                e.Handled = true;
            }

            if (this.Limit(e.Text) == false)
            {
                e.Handled = true;
            }
        }

        public bool Limit(string str)
        {
            if (string.IsNullOrEmpty(LimitRegexs))
            {
                return true;
            }

            if (string.IsNullOrEmpty(str))
            {
                return true;
            }
            // IsMatch is unanchored, so a pattern such as "[0-9]" accepts "a1"; anchor it with ^
            // and $ to check the whole string.
            return Regex.IsMatch(str, LimitRegexs);
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Line breaks are checked before the pattern, so multi-line text is refused in a
            // single-line box even when it matches LimitRegexs; data with no string form is always
            // cancelled.
            if (this.AcceptsReturn == false && e.DataObject.GetDataPresent(typeof(string)))
            {
                var text = Convert.ToString(e.DataObject.GetData(typeof(string)));
                if ((text.Any(x => x == '\n' || x == '\r')))
                {
                    e.CancelCommand();
                    return;
                }
            }
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var text = Convert.ToString(e.DataObject.GetData(typeof(string)));
                if (Limit(text) == false)
                {
                    e.CancelCommand();
                    return;
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
    }

}
