/*
 * Page navigation of the shell's work area. PushModal shows a page over the one shown and GoBack
 * returns to the page under it; Reset starts again from a module's view. Host is the area that
 * shows the pages (MainViewCtrl sets it). NavigateTo switches the program's top-level view by
 * name through IFrameService (e.g. "LoginDefault").
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;

namespace Common.UIFrame.View
{
    public class NavigationService
    {
        public static NavigationService Current { get; } = new NavigationService();

        private readonly Stack<object> pages = new Stack<object>();

        /// <summary>Shows a page in the work area.</summary>
        public Action<object> Host { get; set; }

        /// <summary>The page shown now.</summary>
        public object Page { get; private set; }

        public void Reset(object page)
        {
            pages.Clear();
            Page = page;
        }

        public void PushModal(object page)
        {
            if (Page != null)
                pages.Push(Page);
            Show(page);
        }

        /// <summary>Back to the page under the one shown; nothing when there is none.</summary>
        public void GoBack()
        {
            if (pages.Count > 0)
                Show(pages.Pop());
        }

        public void NavigateTo(string viewName)
        {
            ServiceLocator.Current.GetInstance<IFrameService>().SwitchView(viewName, null, null);
        }

        private void Show(object page)
        {
            Page = page;
            Host?.Invoke(page);
        }
    }
}
