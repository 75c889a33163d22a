/*
 * Web page element for the Frame windows (WebViewer, payment). It hosts a WPF WebBrowser as its
 * only child and hands Navigate on to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BrowserClient
{
    public class WebPageViewer : ContentControl
    {
        private readonly WebBrowser browser = new WebBrowser();

        public WebPageViewer()
        {
            Content = browser;
        }

        /// <summary>
        /// Opens the given address; an empty address does nothing.
        /// </summary>
        public void Navigate(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;
            browser.Navigate(new Uri(url, UriKind.RelativeOrAbsolute));
        }
    }
}
