/*
 * The message box the Home screens name (title, text, button style): shown through the client's
 * one message box, MessageService. Confirm tells whether the user went on (OK).
 */
using Common;

namespace Business.ZMessageBox
{
    public enum ZMessageBoxStyle
    {
        RedButton
    }

    public static class ZMessageBox
    {
        public static bool Confirm(string title, string message, ZMessageBoxStyle style)
        {
            return MessageService.Show(message, title);
        }
    }
}
