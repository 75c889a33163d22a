/*
 * Asks the user to acknowledge a text; shown through MessageService.
 */
namespace Common.UIFrame.Utils
{
    public static class CustomMessageBox
    {
        public static bool Confirm(string text)
        {
            return MessageService.Show(text);
        }
    }
}
