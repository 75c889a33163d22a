/*
 * Signals that bring the sign-in window back to its login panel: TestEvent after registration,
 * TestForgetEvent after a password reset (AccountViewModel listens).
 */
using System;

namespace Frame.Service
{
    public static class TestChange
    {
        public static event Action TestEvent;

        public static event Action TestForgetEvent;

        public static void RaiseTestEvent() => TestEvent?.Invoke();

        public static void RaiseTestForgetEvent() => TestForgetEvent?.Invoke();
    }
}
