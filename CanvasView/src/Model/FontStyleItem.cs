/*
 * Entries of the font picker's lists (FontStyleWindowViewModel): a font face and a font size.
 */
namespace CanvasView.Model
{
    public class FontStyleItem
    {
    }

    public class FontSizeItem
    {
    }
}
