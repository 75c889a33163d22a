/*
 * A message dialog by text keys: the title and the message are looked up in the language texts,
 * txterrorinfo holds the message (a caller may set it), and ShowDialog puts it in front of the user
 * through the client's one message box (MessageService).
 */
using LanguageResource;
using System.Windows.Controls;

namespace Common.UIFrame.Windows
{
    public enum DialogType
    {
        OK
    }

    public class Dialog
    {
        public TextBlock txterrorinfo { get; } = new TextBlock();

        public string Title { get; set; }

        public DialogType Type { get; }

        public Dialog(string textKey, string titleKey, DialogType type)
        {
            txterrorinfo.Text = LanguageHelper.GetString(textKey);
            Title = LanguageHelper.GetString(titleKey);
            Type = type;
        }

        public bool? ShowDialog()
        {
            return MessageService.Show(txterrorinfo.Text, Title);
        }
    }
}
