/*
 * Window showing a web page; callers construct it, then call Show with an address to navigate and
 * display it.
 */
using System.Windows;
using System.Windows.Controls;
using Common.UIFrame.View;
using Frame.Plugin.ViewModel;

namespace Frame.Plugin.View
{
    /// <summary>
    /// WebViewer.xaml 的交互逻辑
    /// </summary>
    public partial class WebViewer : BaseWindow
    {
        public WebViewer()
        {
            InitializeComponent();
            // Copies the XAML-set size into the base window's size values.
            WindowWidth = this.Width;
            WindowHeight = this.Height;
        }
        public void Show(string url)
        {
            webPage.Navigate(url);
            this.Show();
        }
    }
}
