/*
 * Code-behind for the registration view, which binds itself to a view model.
 */
using Frame.Area.Account.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using System.Windows.Controls;

namespace Frame.Area.Account.View
{
    /// <summary>
    /// RegistView.xaml 的交互逻辑
    /// </summary>
    public partial class RegistView : UserControl
    {
        public RegistView()
        {
            InitializeComponent();

            // SimpleIoc returns its cached default instance, the same one AccountViewModel holds
            // as RegistViewModel.
            DataContext = SimpleIoc.Default.GetInstance<RegistViewModel>();
        }
    }
}
