/*
 * Holds the state of a font picker: the title, the lists of font faces and sizes to choose from,
 * and the current face and size. Each property reads and writes its backing field directly, and
 * the view-load and property-change overrides only pass through to ViewModelDefault.
 */
using CanvasView.Model;
using Common.UIFrame.View;
using System.Collections.Generic;
using System.Windows.Input;

namespace CanvasView.ViewModel
{
    public class FontStyleWindowViewModel: ViewModelDefault
    {
        private string windowName;
        private List<FontStyleItem> fontList;
        private FontStyleItem nowFontStyleItem;
        private List<FontSizeItem> fontSizeList;
        private FontSizeItem nowfontSize;

        public string WindowName { get => windowName; set => windowName = value; }
        public List<FontStyleItem> FontList { get => fontList; set => fontList = value; }
        /// <summary>
        /// The current choice is kept apart from FontList, and nothing here checks that it is one
        /// of that list's items.
        /// </summary>
        public FontStyleItem NowFontStyleItem { get => nowFontStyleItem; set => nowFontStyleItem = value; }
        public List<FontSizeItem> FontSizeList { get => fontSizeList; set => fontSizeList = value; }
        public FontSizeItem NowFontSize { get => nowfontSize; set => nowfontSize = value; }
        public ICommand ConfirmCmd => confirmcmd;
        private ICommand confirmcmd;

        private void OnConfirm()
        {
        }

        public FontStyleWindowViewModel()
        {
        }
        public override void ViewLoaded()
        {
            base.ViewLoaded();
        }
        protected override void PropertyChangedEx(string propertyName)
        {
            base.PropertyChangedEx(propertyName);
        }
    }
}
