/*
 * Texts of the canvas screens by key (LangRD.R_CanvasView("canvasview12")); they come from
 * Language/CanvasView.<culture>.txt through the client's text lookup.
 */
namespace CanvasView
{
    public static class LangRD
    {
        public static string R_CanvasView(string key)
        {
            return LanguageResource.LanguageHelper.GetString(key);
        }
    }
}
