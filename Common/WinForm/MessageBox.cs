/*
 * Error and hint boxes of the request helpers; shown through Common.MessageService.
 */
namespace WinForm
{
    public static class MessageBox
    {
        public static void Error(string text)
        {
            Common.MessageService.Show(text, "Error");
        }

        public static void Hint(string text)
        {
            Common.MessageService.Show(text, "Hint");
        }
    }
}
