/*
 * View model for the web page window; it always reports true for using a custom home page.
 * LinkAddress gives the address of a web page the tenant's settings name (BasicApis.SettingTenant
 * links: "pay", "help"), which the shell's recharge and the payment window show.
 */
using Business;
using Common.UIFrame.View;
using System.Linq;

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

        /// <summary>
        /// The settings' link of that name, on the API host when it is a path, with its query; null
        /// when the settings name no such link.
        /// </summary>
        public static string LinkAddress(string name)
        {
            var link = BasicApis.SettingTenant()?.Links?.FirstOrDefault(l => l.Name == name);
            if (string.IsNullOrEmpty(link?.Address))
                return null;
            var address = link.Address.StartsWith("/") ? Apis.Host + link.Address : link.Address;
            return string.IsNullOrEmpty(link.QueryString) ? address : address + "?" + link.QueryString;
        }
    }
}
