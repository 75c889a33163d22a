/*
 * Applies a culture to the running program (texts, formats) and keeps it as the chosen language.
 */
using System.Globalization;

namespace Common.UIFrame.View
{
    public interface IChangeCultureServer
    {
        void ChangeCulture(CultureInfo culture);
    }
}
