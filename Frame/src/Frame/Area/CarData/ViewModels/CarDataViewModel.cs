/*
 * The car catalogue area (CarDataDefault). The pickers narrow the choice level by level
 * (category, brand, series, year, model; CarBll.CarFilterV3): choosing one level loads the next
 * and empties those below, and the car list (CarBll.CarDataV3, with its photo count) starts again
 * at page 1. The list pages by CurrentPage; there is a next page while a page comes back full.
 * Downloading the checked cars, or the one given, opens their patterns in a design tab, or the
 * payment window when the download is refused. Comments and rating (CommentBll) and the user
 * versions of a car (UserVersionBll, opened the same way) show beside the list; a car's pattern
 * file is shared as a user version in the share window (DataShareWin).
 */
using Business.Bll;
using Business.Entity;
using Business.Entity.Comment.input;
using Business.Entity.Comment.output;
using Business.Entity.UserVersionData;
using Frame.Area.CarData.View;
using Common.Base;
using Common.Model;
using GalaSoft.MvvmLight.CommandWpf;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Frame.Area.CarData.ViewModels
{
    public class CarDataViewModel : BaseDataViewModel
    {
        private static readonly string[] LevelNames = { "Categorys", "Brands", "Series", "Years", "Models", "SelectCategory", "SelectBrand", "SelectSerie", "SelectYear", "SelectModel" };
        private readonly List<Node>[] levels = { new List<Node>(), new List<Node>(), new List<Node>(), new List<Node>(), new List<Node>() };
        private readonly Node[] picked = new Node[5];
        private int currentPage;
        private int totalPageCount;
        private int photos;
        private string keyWords;
        private ObservableCollection<CarDataView> carList = new ObservableCollection<CarDataView>();
        private CarDataView commentCar;
        private CommentPaging<CommentData> comments;
        private int grade = 5;
        private string commentText;
        private ObservableCollection<UserVersionData> userVersionList;
        private ICommand querycmd, downloadcmd, commentcmd, submitcommentcmd, closecommentcmd, userversioncmd, openuserversioncmd, closeuserversioncmd, sharecmd;

        public int PageSize { get; set; } = 12;

        public List<Node> Categorys => levels[0];
        public List<Node> Brands => levels[1];
        public List<Node> Series => levels[2];
        public List<Node> Years => levels[3];
        public List<Node> Models => levels[4];

        public Node SelectCategory { get => picked[0]; set => Pick(0, value); }
        public Node SelectBrand { get => picked[1]; set => Pick(1, value); }
        public Node SelectSerie { get => picked[2]; set => Pick(2, value); }
        public Node SelectYear { get => picked[3]; set => Pick(3, value); }
        public Node SelectModel { get => picked[4]; set => Pick(4, value); }

        /// <summary>
        /// Setting it (again) loads that page of the list.
        /// </summary>
        public int CurrentPage
        {
            get { return currentPage; }
            set { currentPage = value; OnPropertyChanged(); }
        }

        public int TotalPageCount
        {
            get { return totalPageCount; }
            set { totalPageCount = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Number of photos of the cars found.
        /// </summary>
        public int Photos
        {
            get { return photos; }
            set { photos = value; OnPropertyChanged(); }
        }

        public string KeyWords
        {
            get { return keyWords; }
            set { keyWords = value; OnPropertyChanged(); }
        }

        public ObservableCollection<CarDataView> CarList
        {
            get { return carList; }
            set { carList = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The car whose comments are shown; none while the comment list is closed.
        /// </summary>
        public CarDataView CommentCar
        {
            get { return commentCar; }
            set { commentCar = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The comments of CommentCar with their counts (all, good, bad).
        /// </summary>
        public CommentPaging<CommentData> Comments
        {
            get { return comments; }
            set { comments = value; OnPropertyChanged(); }
        }

        public int[] Grades { get; } = { 5, 4, 3, 2, 1 };

        public int Grade
        {
            get { return grade; }
            set { grade = value; OnPropertyChanged(); }
        }

        public string CommentText
        {
            get { return commentText; }
            set { commentText = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The user versions of the car asked for; none while that list is closed.
        /// </summary>
        public ObservableCollection<UserVersionData> UserVersionList
        {
            get { return userVersionList; }
            set { userVersionList = value; OnPropertyChanged(); }
        }

        public ICommand QueryCmd => querycmd ?? (querycmd = new RelayCommand(() => CurrentPage = 1));

        /// <summary>
        /// Downloads the car given, or the checked cars without one.
        /// </summary>
        public ICommand DownloadCmd => downloadcmd ?? (downloadcmd = new RelayCommand<CarDataView>(OnDownload));

        public ICommand CommentCmd => commentcmd ?? (commentcmd = new RelayCommand<CarDataView>(car => { CommentCar = car; LoadComments(); }));

        public ICommand SubmitCommentCmd => submitcommentcmd ?? (submitcommentcmd = new RelayCommand(OnSubmitComment));

        public ICommand CloseCommentCmd => closecommentcmd ?? (closecommentcmd = new RelayCommand(() => { CommentCar = null; Comments = null; }));

        public ICommand UserVersionCmd => userversioncmd ?? (userversioncmd = new RelayCommand<CarDataView>(OnUserVersion));

        public ICommand OpenUserVersionCmd => openuserversioncmd ?? (openuserversioncmd = new RelayCommand<UserVersionData>(OnOpenUserVersion));

        public ICommand CloseUserVersionCmd => closeuserversioncmd ?? (closeuserversioncmd = new RelayCommand(() => UserVersionList = null));

        /// <summary>
        /// Shares the car's pattern file: the share window over the file ("series/file") and the car.
        /// </summary>
        public ICommand ShareCmd => sharecmd ?? (sharecmd = new RelayCommand<CarDataView>(car =>
        {
            if (car == null)
                return;
            var vm = new CanvasView.DataShare.ViewModel.DataShareViewModel((int)EnumCarDataSourceType.车型文件)
            {
                CarFileIds = new List<string> { car.SerieId + "/" + car.fileid },
                ModuleItem = new Common.UIFrame.Flow.ModuleItemCarInfoEx { Title = car.DescEx, Record = car, Brands = CarSource(car) }
            };
            new CanvasView.DataShare.View.DataShareWin { DataContext = vm, Owner = System.Windows.Application.Current.MainWindow }.ShowDialog();
        }));

        /// <summary>
        /// The first time the area is shown it loads the categories, starts in the configured
        /// one (PreDataCategory) and lists the cars.
        /// </summary>
        public override void ViewLoaded()
        {
            base.ViewLoaded();
            if (Categorys.Count > 0)
                return;
            levels[0] = CarBll.Instance.CarFilterV3(Filter(EnumCarDataType.Category)) ?? new List<Node>();
            RaisePropertyChanged(nameof(Categorys));
            string category = Config.Instance.GetLoginConfig().PreDataCategory;
            Node start = Categorys.FirstOrDefault(c => c.Id == category);
            if (start != null)
                SelectCategory = start;
            else
                CurrentPage = 1;
        }

        protected override void PropertyChangedEx(string propertyName)
        {
            if (propertyName == nameof(CurrentPage))
                Query();
        }

        /// <summary>
        /// Chooses an entry of one level: the next level is loaded for it, the levels below are
        /// emptied and the list starts again at page 1.
        /// </summary>
        private void Pick(int level, Node value)
        {
            if (picked[level] == value)
                return;
            picked[level] = value;
            for (int i = level + 1; i < picked.Length; i++)
            {
                picked[i] = null;
                levels[i] = new List<Node>();
            }
            if (value != null && level + 1 < levels.Length)
                levels[level + 1] = CarBll.Instance.CarFilterV3(Filter((EnumCarDataType)(level + 1))) ?? new List<Node>();
            foreach (var name in LevelNames)
                RaisePropertyChanged(name);
            CurrentPage = 1;
        }

        /// <summary>
        /// The chosen entries (and the key words) as a catalogue query; view names the level asked for.
        /// </summary>
        private CarQuery Filter(EnumCarDataType? view)
        {
            int year;
            int.TryParse(picked[3]?.Id, out year);
            return new CarQuery
            {
                View = view,
                CategoryId = picked[0]?.Id,
                BrandId = picked[1]?.Id,
                SerieId = picked[2]?.Id,
                YearType = year,
                ModeId = picked[4]?.Id,
                Key = view == null ? KeyWords : null
            };
        }

        private void Query()
        {
            int found;
            var query = new Querying<CarQuery> { Page = CurrentPage, Size = PageSize, Query = Filter(null) };
            List<CarDataView> cars = CarBll.Instance.CarDataV3(query, out found);
            if (cars == null)
                return;
            foreach (var car in cars)
                car.ThumbnailEx = LoadThumbnail(car.thumbnail);
            CarList = new ObservableCollection<CarDataView>(cars);
            Photos = found;
            TotalPageCount = cars.Count < PageSize ? CurrentPage : CurrentPage + 1;
        }

        private void OnDownload(CarDataView car)
        {
            List<CarDataView> cars = car != null ? new List<CarDataView> { car } : CarList.Where(c => c.Selected).ToList();
            if (cars.Count == 0)
                return;
            var files = CarBll.Instance.DownloadCarDataByDeviceV3(cars, OpenPayment);
            if (files != null)
                Open(files, cars[0].DescEx, cars[0]);
        }

        private void OpenPayment(CarDataView car)
        {
            var vm = new PaymentViewModel();
            vm.SetDcar(car);
            new Payment { DataContext = vm }.ShowDialog();
        }

        private void LoadComments()
        {
            if (CommentCar == null)
                return;
            Comments = CommentBll.Instance.CommentSearch(new Querying<CommentDataInput>
            {
                Page = 1,
                Size = 50,
                Query = new CommentDataInput { fileId = CommentCar.fileid }
            });
        }

        /// <summary>
        /// Rates the car of the comment list with Grade and the text written; the list is read again.
        /// </summary>
        private void OnSubmitComment()
        {
            if (CommentCar == null)
                return;
            string result = CommentBll.Instance.CommentFileSubmit(new CommentPrintInput
            {
                fileid = CommentCar.fileid,
                modeId = CommentCar.modeId,
                title = CommentCar.DescEx,
                grade = Grade,
                rate = CommentCar.score,
                content = CommentText,
                Type = 1
            });
            if (result == "false")
            {
                TopTip.ShowTips("_CommentFailed");
                return;
            }
            CommentText = string.Empty;
            LoadComments();
        }

        private void OnUserVersion(CarDataView car)
        {
            if (car == null)
                return;
            List<UserVersionData> list = UserVersionBll.Instance.GetUserVersionList(new Querying<UserVersionSearchInput>
            {
                Page = 1,
                Size = 50,
                Query = new UserVersionSearchInput { categoryId = car.CategoryId, brandId = car.BrandId, serieId = car.SerieId, yearType = car.yearType, modeId = car.modeId }
            }) ?? new List<UserVersionData>();
            foreach (var version in list)
                version.ThumbnailEx = LoadThumbnail(version.thumbnail);
            UserVersionList = new ObservableCollection<UserVersionData>(list);
        }

        private void OnOpenUserVersion(UserVersionData version)
        {
            if (version == null)
                return;
            var files = UserVersionBll.Instance.SeachEvveNorDataByDeviceV3(new List<UserVersionData> { version }, OpenPayment);
            if (files != null)
                Open(files, version.title, version);
        }

        private void OpenPayment(UserVersionData version)
        {
            var vm = new PaymentViewModel();
            vm.SetEvvenor(version);
            new Payment { DataContext = vm }.ShowDialog();
        }
    }
}
