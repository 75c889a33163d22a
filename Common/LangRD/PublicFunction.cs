/*
 * Text helpers shared by the screens. GetTextWidth measures how wide a text is drawn in the
 * system message font at the given size and weight name ("Normal", "Bold", ...).
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace LangRD.frm
{
    public static class PublicFunction
    {
        public static double GetTextWidth(string text, double fontSize, string fontWeight)
        {
            var weight = (FontWeight)new FontWeightConverter().ConvertFromInvariantString(string.IsNullOrEmpty(fontWeight) ? "Normal" : fontWeight);
            var typeface = new Typeface(SystemFonts.MessageFontFamily, FontStyles.Normal, weight, FontStretches.Normal);
            var formatted = new FormattedText(text ?? string.Empty, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, fontSize, Brushes.Black, 1.0);
            return formatted.WidthIncludingTrailingWhitespace;
        }
    }
}
