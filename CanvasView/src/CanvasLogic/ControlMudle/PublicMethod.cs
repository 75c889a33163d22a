/*
 * Copies the items of one list into another (the target is cleared first), and Apply runs an
 * action on a value and hands the value back, so it can be set up inside an expression.
 */
using System;
using System.Collections.Generic;

namespace CanvasView.CanvasLogic.ControlMudle
{
    public static class PublicMethod
    {
        public static void CopyList<T>(List<T> target, List<T> source)
        {
            target.Clear();
            target.AddRange(source);
        }

        public static T Apply<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }
    }
}
