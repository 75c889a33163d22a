/*
 * An outline that shows a model's image. ClearImagWhenChange lists the ones whose image is dropped
 * once they change (a paste puts the pasted ones there). Outlines here carry no model image, so
 * nothing in this product makes one.
 */
using System.Collections.Generic;

namespace CanvasView
{
    public class ModelImgPolygon : KPolygon
    {
        public static List<KPolygon> ClearImagWhenChange { get; set; } = new List<KPolygon>();
    }
}
