/*
 * Code-behind for the share window; after InitializeComponent loads the XAML it sets cbPart's
 * DropDownHeight to 150, and once loaded it offers the years of the shared car's series.
 */
using Business.Entity.CarPart;
using CanvasView.DataShare.ViewModel;
using Common.Model;
using System.Linq;
using Common.UIFrame.View;
using SKIN;

namespace CanvasView.DataShare.View
{
    /// <summary>
    /// DataShareWin.xaml 的交互逻辑
    /// </summary>
    public partial class DataShareWin : BaseWindow
    {
        public DataShareWin()
        {
            this.InitializeComponent();
            this.cbPart.DropDownHeight = 150;
            // Once the view model has loaded: the years of the source's series, its own year chosen.
            this.Loaded += (s, e) =>
            {
                var vm = this.DataContext as DataShareViewModel;
                if (vm == null || vm.ModuleItem == null)
                    return;
                var source = vm.ModuleItem.Brands.SerieId != null ? vm.ModuleItem.Brands : vm.ModuleItem.Archives;
                vm.OnSerieSelected(new Node { Id = source.SerieId });
                vm.YearSelected = vm.Years.FirstOrDefault(y => y.Id == source.YearBegin);
            };
        }
    }
}
