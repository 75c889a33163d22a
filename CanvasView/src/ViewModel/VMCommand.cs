/*
 * A toolbar command of the design screen (DesignViewModel's *Command properties). ExeCute runs it,
 * Console runs it with a parameter, ExeCuteOK and ExeCuteCancel finish or drop what it started (the
 * line tool's outline). IsReadCommandEnabled tells a print or cutting command to read its settings
 * again first; FileName and SEditTime are the file a command works on and when its line-tool
 * choice last changed.
 */
using System;
using System.Windows.Input;

namespace CanvasView.ViewModel
{
    public class VMCommand : ICommand
    {
        private readonly Action<object> run;
        private readonly Action ok;
        private readonly Action cancel;

        public VMCommand(Action<object> run, Action ok = null, Action cancel = null)
        {
            this.run = run;
            this.ok = ok;
            this.cancel = cancel;
        }

        public bool IsReadCommandEnabled { get; set; } = true;
        public string FileName { get; set; }
        public DateTime SEditTime { get; set; }

        public void ExeCute() { run?.Invoke(null); }
        public void Console(object parameter) { run?.Invoke(parameter); }
        public void ExeCuteOK() { ok?.Invoke(); }
        public void ExeCuteCancel() { cancel?.Invoke(); }

        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) { return true; }
        public void Execute(object parameter) { Console(parameter); }
    }
}
