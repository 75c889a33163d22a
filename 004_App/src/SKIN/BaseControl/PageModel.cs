/*
 * Plain data holder pairing a page index, starting at 0, with its display text.
 */
namespace SKIN.BaseControl
{
    public class PageModel
    {
        int pageIndex = 0;
        public int PageIndex { get => pageIndex; set => pageIndex = value; }
        string displayText;
        public string DisplayText { get => displayText; set => displayText = value; }
    }
}
