/*
 * The shell's work area. It follows DefaultViewModel.SelectModuleItem and shows the view of the
 * selected module in AreaRegion: Areas maps a ModuleName to the function that builds that area's
 * view (the areas add themselves as they are joined); a module with no area yet shows its name's
 * language text. The area is also the host of the page navigation (NavigationService: pages
 * pushed over a module's view and back). IsBusy covers the area while a module is being switched
 * or a page loads (LoadingApi).
 */
using Common.UIFrame.Control;
using Common.UIFrame.Flow;
using Common.UIFrame.View;
using Frame.Area.Account.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Frame.Area.Main.View
{
    public partial class MainViewCtrl : UserControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(MainViewCtrl), new PropertyMetadata(false));

        /// <summary>ModuleName → builds the view shown for that module.</summary>
        public static Dictionary<string, Func<ModuleItemEx, object>> Areas { get; } = new Dictionary<string, Func<ModuleItemEx, object>>();

        static MainViewCtrl()
        {
            Areas["Home"] = item => new Home.View.UserInfo();
        }

        public MainViewCtrl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            NavigationService.Current.Host = page => Dispatcher.Invoke(() => AreaRegion.Content = page);
            LoadingApi.Changed += text => Dispatcher.BeginInvoke(new Action(() => IsBusy = text != null));
        }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public void SetBusy()
        {
            IsBusy = true;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is INotifyPropertyChanged old)
                old.PropertyChanged -= OnViewModelPropertyChanged;
            if (e.NewValue is INotifyPropertyChanged vm)
                vm.PropertyChanged += OnViewModelPropertyChanged;
            ShowModule();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectModuleItem")
                ShowModule();
        }

        private void ShowModule()
        {
            var item = (DataContext as DefaultViewModel)?.SelectModuleItem;
            Func<ModuleItemEx, object> build;
            if (item == null)
                AreaRegion.Content = null;
            else if (item.ModuleName != null && Areas.TryGetValue(item.ModuleName, out build))
                AreaRegion.Content = build(item);
            else
                AreaRegion.Content = new TextBlock { Text = LanguageResource.LanguageHelper.GetString(item.ToString()), FontSize = 20, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            NavigationService.Current.Reset(AreaRegion.Content);
        }
    }
}
