/*
 * Plain data holder pairing a page index, starting at 0, with its display text. PageControl reads
 * them as Page and TitleText; PageSize is the first page of the window its short-view blank entry
 * stands for.
 */
namespace SKIN.BaseControl
{
    public class PageModel
    {
        int pageIndex = 0;
        public int PageIndex { get => pageIndex; set => pageIndex = value; }
        string displayText;
        public string DisplayText { get => displayText; set => displayText = value; }
        public int Page { get => pageIndex; set => pageIndex = value; }
        public string TitleText { get => displayText; set => displayText = value; }
        public int PageSize { get; set; }
    }
}
