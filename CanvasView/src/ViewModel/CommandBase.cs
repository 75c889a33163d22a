/*
 * The command the setting dialogs bind their buttons to: it runs the given action with the
 * command parameter (MvvmLight's RelayCommand of object).
 */
using GalaSoft.MvvmLight.Command;
using System;

namespace CanvasView.ViewModel
{
    public class CommandBase : RelayCommand<object>
    {
        public CommandBase(Action<object> execute) : base(execute)
        {
        }
    }
}
