/*
 * Runs a handler once after a delay, on the UI thread (a one-shot DispatcherTimer).
 */
using System;
using System.Windows.Threading;

namespace TimeDelay
{
    public static class TimeDelayHelper
    {
        public static void Do(int milliseconds, EventHandler handler)
        {
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                handler(s, e);
            };
            timer.Start();
        }
    }
}
