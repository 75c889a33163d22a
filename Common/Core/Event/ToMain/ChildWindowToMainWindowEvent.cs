/*
 * Messenger event from a child view to the main window: an operation name (a ClientOperationEnum
 * description) and its data.
 */
using System.ComponentModel;

namespace Core.Event.ToMain
{
    public enum ClientOperationEnum
    {
        /// <summary>Data: new { language = KeyValuePair&lt;string,string&gt;(culture, name) }.</summary>
        [Description("Change_Language")]
        Change_Language,
    }

    public class ChildWindowToMainWindowEvent
    {
        public ChildWindowToMainWindowEvent(object sender, string operation, object data)
        {
            Sender = sender;
            Operation = operation;
            Data = data;
        }

        public object Sender { get; }

        public string Operation { get; }

        public object Data { get; }
    }
}
