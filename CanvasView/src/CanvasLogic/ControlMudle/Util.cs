/*
 * Angle between two vectors given as points (from the origin), in radians.
 */
using CanvasView.Design;
using System;
using System.Windows;

namespace CanvasView.CanvasLogic.ControlMudle
{
    public static class Util
    {
        /// <summary>
        /// Signed angle from a to b in radians (counter-clockwise positive in y-up axes); with
        /// unsigned set, its absolute value.
        /// </summary>
        public static double AngleBetweenVec(KPoint a, KPoint b, bool unsigned)
        {
            var ang = Vector.AngleBetween(new Vector(a.X, a.Y), new Vector(b.X, b.Y)) * Math.PI / 180;
            return unsigned ? Math.Abs(ang) : ang;
        }
    }
}
