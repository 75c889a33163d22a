/*
 * A run of points produced by an arc or another generator, read in order.
 */
using System.Collections.Generic;

namespace CanvasView.Design
{
    public class Particle
    {
        public List<KPoint> Points { get; set; } = new List<KPoint>();
    }
}
