/*
 * Window base of the Frame windows. When the window has loaded it calls ViewLoaded on its view
 * model (the DataContext, when that is a ViewModelDefault), and ViewUnLoaded when it has closed.
 * WindowWidth/WindowHeight keep the size the window was designed for. When the view model asks to
 * close (ViewModelDefault.Close), the window closes, a dialog with that result as DialogResult.
 */
using System;
using System.Windows;

namespace Common.UIFrame.View
{
    public class BaseWindow : Window
    {
        public BaseWindow()
        {
            Loaded += (s, e) => (DataContext as ViewModelDefault)?.ViewLoaded();
            Closed += (s, e) => (DataContext as ViewModelDefault)?.ViewUnLoaded();
            DataContextChanged += (s, e) =>
            {
                if (e.OldValue is ViewModelDefault old) old.CloseRequested -= CloseByViewModel;
                if (e.NewValue is ViewModelDefault now) now.CloseRequested += CloseByViewModel;
            };
        }

        private void CloseByViewModel(bool? result)
        {
            if (result != null)
            {
                // DialogResult can be set only on a window shown with ShowDialog (it closes it).
                try { DialogResult = result; return; }
                catch (InvalidOperationException) { }
            }
            Close();
        }

        public void ShowMessage(string msg, string title)
        {
            Common.MessageService.Show(msg, title);
        }

        public double WindowWidth { get; set; }

        public double WindowHeight { get; set; }
    }
}
