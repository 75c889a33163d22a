/*
 * The zoom of one canvas element as the edit frame (EditRect) reaches it through the element's
 * Control: ZX and ZY read the element's scale on each axis, Zoom multiplies both by a factor pair.
 * An outline's scale is its ScaleX/ScaleY (the edit actions apply it to the points through
 * Scaling); an image's is the ScaleTransform it is drawn with.
 */
using System;
using System.Windows;

namespace CanvasView
{
    public class ZoomControl
    {
        private readonly Func<Vector> read;
        private readonly Action<Vector> write;

        public ZoomControl(Func<Vector> read, Action<Vector> write)
        {
            this.read = read;
            this.write = write;
        }

        public double ZX => read().X;
        public double ZY => read().Y;

        /// <summary>
        /// Multiplies the scale: ZX 2 zoomed by (1.5, 1) becomes 3.
        /// </summary>
        public void Zoom(Point per)
        {
            var z = read();
            write(new Vector(z.X * per.X, z.Y * per.Y));
        }
    }
}
