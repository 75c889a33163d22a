/*
 * View model for the web page window; its only member always reports true for using a custom home
 * page.
 */
using Common.UIFrame.View;

namespace Frame.Plugin.ViewModel
{
    /// <summary>
    /// WebPage页面视图模型
    /// </summary>
    public class WebViewerViewModel : ViewModelDefault
    {
        public WebViewerViewModel()
        {

        }

        /// <summary>
        /// 是否自定义首页
        /// </summary>
        public bool CustomHomePage
        {
            get
            {
                return true;
            }
        }
    }
}
