/*
 * Window base of the Frame windows. When the window has loaded it calls ViewLoaded on its view
 * model (the DataContext, when that is a ViewModelDefault), and ViewUnLoaded when it has closed.
 * WindowWidth/WindowHeight keep the size the window was designed for.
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
        }

        public double WindowWidth { get; set; }

        public double WindowHeight { get; set; }
    }
}
