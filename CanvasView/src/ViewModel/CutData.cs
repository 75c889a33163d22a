/*
 * Holds two strings for a cut job, PrintLayoutType and Instruct, both starting empty rather than
 * null.
 */
namespace CanvasView.ViewModel
{
    class CutData
    {
        private string plt="";
        private string instruct="";

        public string PrintLayoutType { get => plt; set => plt = value; }
        public string Instruct { get => instruct; set => instruct = value; }
    }
}
