/*
 * Lets the user pick a language on the sign-in screen. Each click builds a fresh context menu
 * listing every entry from UILangRD.Language.CountryEnum. Choosing an entry does not switch the
 * language here; it sends a change-language request to the main window through the MVVM Light
 * messenger.
 */
using Core;
using Core.Event;
using Core.Event.ToMain;
using Core.Extensions;
using Core.Kernel;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UILangRD;

namespace Frame.Area.Account.View
{
    /// <summary>
    /// LanguageSwitcher.xaml 的交互逻辑
    /// </summary>
    public partial class LanguageSwitcher : UserControl
    {
        public LanguageSwitcher()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finds the entry whose key matches the ZenbeVoLanguageKey app setting; if none matches,
        /// FirstOrDefault returns a default pair whose key and value are null.
        /// </summary>
        private static KeyValuePair<string, string> CurrentLanguage()
        {
            var key = CustomConfigurationManager.AppSettings["ZenbeVoLanguageKey"];
            return UILangRD.Language.CountryEnum().FirstOrDefault(item => item.Key == key);
        }

        /// <summary>
        /// 菜单显示点击事件
        /// </summary>
        private void OnLanguageClick(object sender, RoutedEventArgs e)
        {
            var menu = new ContextMenu();
            UILangRD.Language.CountryEnum().ForEach(item =>
            {
                var menuItem = new MenuItem
                {
                    Header = item.Value,
                    Tag = item
                };
                menuItem.Click += (o, args) =>
                {
                    // The payload is an anonymous object whose language member is the whole
                    // key-value pair stored in the item's Tag.
                    Messenger.Default.Send(new ChildWindowToMainWindowEvent(this, ClientOperationEnum.Change_Language.GetDescription(), new
                    {
                        language = menuItem.Tag
                    }));
                };
                menu.Items.Add(menuItem);
            });
            menu.ItemContainerStyle = Application.Current.TryFindResource("LanguageContextMenu") as Style;
            menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            menu.PlacementTarget = sender as Button;
            // The menu is new on every click, so IsOpen starts false and this line always opens
            // it.
            menu.IsOpen = !menu.IsOpen;
        }
    }
}
