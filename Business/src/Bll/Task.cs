/*
 * Runs a server call off the calling thread and waits for it: Task.Current.Run(() => ...) starts
 * the call, AsyncWait(s => ...) waits until it ends and hands the message of an exception it threw
 * to the callback, so a failed call leaves the caller's empty result with that message. Declared
 * in Business.Bll so the Bll files get it before System.Threading.Tasks.Task.
 */
using System;

namespace Business.Bll
{
    public class Task
    {
        public static Task Current { get; } = new Task();

        public System.Threading.Tasks.Task Run(Action action)
        {
            return System.Threading.Tasks.Task.Run(action);
        }
    }

    public static class TaskExtensions
    {
        public static void AsyncWait(this System.Threading.Tasks.Task task, Action<string> error)
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException ex)
            {
                error?.Invoke(ex.GetBaseException().Message);
            }
        }
    }
}
