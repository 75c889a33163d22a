/*
 * Messenger events of the sign-in window. The four To*CmdEvent switch the register / reset panel
 * between its mobile and e-mail form; AccountToDefaultEvent asks the frame to leave the sign-in
 * window for the shell.
 */
namespace Core.Event.ToAccount
{
    public enum AccountClickCmdEnum
    {
        /// <summary>Leave the sign-in window for the shell (a session is already held).</summary>
        Mode,
    }

    public class AccountToDefaultEvent
    {
        public AccountToDefaultEvent(object sender, AccountClickCmdEnum cmd)
        {
            Sender = sender;
            Cmd = cmd;
        }

        public object Sender { get; }

        public AccountClickCmdEnum Cmd { get; }
    }

    public class ToEmailRegCmdEvent { }

    public class ToMoblieRegCmdEvent { }

    public class ToEmailForgetCmdEvent { }

    public class ToMoblieForgetCmdEvent { }
}
