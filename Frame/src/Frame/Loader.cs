/*
 * The program's main window while the shell is shown (FrameService sets it; null at the sign-in
 * window). Areas reach its parts through it, e.g. the car area hides its picture preview.
 */
using Frame.Area.Main.View;

namespace Frame
{
    public static class Loader
    {
        public static MainWindow Frm_Main { get; set; }
    }
}
