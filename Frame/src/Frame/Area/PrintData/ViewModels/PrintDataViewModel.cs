/*
 * Print records area (PrintDataDefaultView): the account's cuts, a page at a time
 * (PrintBll.GetPrintLogViewList; setting CurrentPage loads that page), searched by key words. A
 * record's detail (PrintBll.Detail) shows beside the list; downloading it again (GetPrintDown)
 * opens its pattern in a design tab to cut it once more.
 */
using Business.Bll;
using Business.Entity.print;
using Business.Entity.print.Data;
using Common.Model;
using Frame.Area.CarData.ViewModels;
using GalaSoft.MvvmLight.CommandWpf;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Frame.Area.PrintData.ViewModels
{
    /// <summary>
    /// Pages hold ten records; CurrentPage starts at 0, so nothing is loaded until ViewLoaded or
    /// QueryCmd raises it to 1.
    /// </summary>
    public class PrintDataViewModel : BaseDataViewModel
    {
        private const int perPageSize = 10;
        private int currentPage;
        private int totalPageCount;
        private string keyWords;
        private ObservableCollection<PrintLogView> printLogViewList;
        private PrintLogView selectPrint;
        private ICommand querycmd, detailcmd, closedetailcmd, redownloadcmd;

        public int CurrentPage
        {
            get { return currentPage; }
            // The setter raises the change even when the value is the same, which is what lets
            // setting the current page again reload it.
            set { currentPage = value; OnPropertyChanged(); }
        }

        public int TotalPageCount
        {
            get { return totalPageCount; }
            set { totalPageCount = value; OnPropertyChanged(); }
        }

        public string KeyWords
        {
            get { return keyWords; }
            set { keyWords = value; OnPropertyChanged(); }
        }

        public ObservableCollection<PrintLogView> PrintLogViewList
        {
            get { return printLogViewList; }
            set { printLogViewList = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The record whose detail is shown; none while the detail is closed.
        /// </summary>
        public PrintLogView SelectPrint
        {
            get { return selectPrint; }
            set { selectPrint = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Searching with new KeyWords starts from page 1; as the setter doesn't compare values,
        /// this queries again even when page 1 is already shown.
        /// </summary>
        public ICommand QueryCmd => querycmd ?? (querycmd = new RelayCommand(() => CurrentPage = 1));

        public ICommand DetailCmd => detailcmd ?? (detailcmd = new RelayCommand<PrintLogView>(OnDetail));

        public ICommand CloseDetailCmd => closedetailcmd ?? (closedetailcmd = new RelayCommand(() => SelectPrint = null));

        public ICommand ReDownloadCmd => redownloadcmd ?? (redownloadcmd = new RelayCommand<PrintLogView>(OnReDownload));

        /// <summary>
        /// Each time the area is shown the current page is loaded again.
        /// </summary>
        public override void ViewLoaded()
        {
            base.ViewLoaded();
            // A first show moves page 0 to 1; later shows keep the page the user was on and load
            // it again.
            CurrentPage = System.Math.Max(CurrentPage, 1);
        }

        protected override void PropertyChangedEx(string propertyName)
        {
            // Only CurrentPage starts a query; editing KeyWords alone leaves the list as it is
            // until QueryCmd runs.
            if (propertyName == nameof(CurrentPage))
                Query();
        }

        private void Query()
        {
            Paging<PrintLogView> page = PrintBll.Instance.GetPrintLogViewList(new Querying<PrintLogInput>
            {
                Page = CurrentPage,
                Size = perPageSize,
                Query = new PrintLogInput { key = KeyWords }
            });
            // A failed call keeps the list and page count from before.
            if (page == null)
                return;
            // A missing list counts as empty; each row's thumbnail is loaded before the new
            // collection replaces the old one.
            foreach (PrintLogView log in page.list ?? new List<PrintLogView>())
                log.ThumbnailEx = LoadThumbnail(log.thumbnail);
            PrintLogViewList = new ObservableCollection<PrintLogView>(page.list ?? new List<PrintLogView>());
            // Ceiling division: a total of 25 gives (25 + 9) / 10 = 3 pages, 20 gives 2, and 0
            // gives 0.
            TotalPageCount = (page.total + perPageSize - 1) / perPageSize;
        }

        private void OnDetail(PrintLogView log)
        {
            if (log == null)
                return;
            // The detail takes the row's already loaded thumbnail; when the lookup fails, the tip
            // is shown and SelectPrint becomes null, which closes the detail.
            PrintLogView detail = PrintBll.Instance.Detail(log.no);
            if (detail != null)
                detail.ThumbnailEx = log.ThumbnailEx;
            else
                TopTip.ShowTips("_DetailFailed");
            SelectPrint = detail;
        }

        private void OnReDownload(PrintLogView log)
        {
            // The download asks for a list holding just this record's id.
            if (log != null)
                Open(PrintBll.Instance.GetPrintDown(new List<string> { log.id }), log.title, log);
        }
    }
}
