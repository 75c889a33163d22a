/*
 * The car-model info window: it shows a picture (a brush of the screen's car view) at the given
 * size.
 */
using Common.UIFrame.View;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CanvasView.Design.View
{
    public class View2DCarInfo2 : BaseWindow
    {
        public View2DCarInfo2(Brush picture, int width, int height)
        {
            Title = LangRD.R_CanvasView("canvas_CarModelInfo");
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = new Rectangle { Fill = picture, Width = width, Height = height };
        }
    }
}
