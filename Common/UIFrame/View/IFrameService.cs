/*
 * Switches the program between its top-level views by name ("LoginDefault": the sign-in window,
 * "Main": the shell). The callback runs once the new view is shown, with that view.
 */
using System;

namespace Common.UIFrame.View
{
    public interface IFrameService
    {
        void SwitchView(string viewName, Action<object> callback, object parameter);
    }
}
