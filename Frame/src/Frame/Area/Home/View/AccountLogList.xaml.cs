/*
 * The points log page, paged through SKIN's PageControl (AccountLogListViewModel).
 */
using Common.UIFrame.View;
using Frame.Area.Home.ViewModel;
using System.Windows.Controls;

namespace Frame.Area.Home.View
{
    public partial class AccountLogList : UserControl
    {
        public AccountLogList()
        {
            InitializeComponent();
            DataContext = new AccountLogListViewModel();
            // Every Loaded, including each time the control is shown again, calls ViewLoaded on
            // the view model set above; a DataContext of another type is skipped.
            Loaded += (s, e) => (DataContext as ViewModelDefault)?.ViewLoaded();
        }
    }
}
