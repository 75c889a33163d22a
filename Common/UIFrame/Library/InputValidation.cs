/*
 * Checks of text typed into an input box. NumberValidation accepts a keystroke's text only when it
 * is digits and decimal points (a length box refuses letters and signs).
 */
using System.Text.RegularExpressions;

namespace Common.UIFrame.Library
{
    public static class InputValidation
    {
        public static bool NumberValidation(string text)
        {
            return text != null && Regex.IsMatch(text, @"^[0-9.]+$");
        }
    }
}
