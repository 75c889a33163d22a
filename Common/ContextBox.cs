/*
 * Which screen the user is on, for code that reacts differently there: ContentStore.IsCutUI is
 * true while the cutting screen is open (the screen sets it). ContentStore stays null until a
 * screen sets it.
 */
namespace Common
{
    public static class ContextBox
    {
        public static ContextChoice Choice { get; } = new ContextChoice();
    }

    public class ContextChoice
    {
        public ContentStore ContentStore { get; set; }
    }

    public class ContentStore
    {
        public bool IsCutUI { get; set; }
    }
}
