/*
 * My data area (UserDataDefaultView): the saved designs of the account, a page at a time
 * (UserDataBll.GetUserDataViewList; setting CurrentPage loads that page), searched by key words
 * and creation dates. A design opens in a design tab (GetUserDataDownLoad), or is deleted
 * (UserDataRemove) with any tab it is open in, or shared as a user version (DataShareWin; its
 * pattern is kept under the client's Archive folder to be filed under a part). Parts under FOREIGN are another product's form
 * modules (tyre check, wheel balancer, its tab and message services).
 */
#region Using Directives

using Business;
using Business.Bll;
using Business.Cache;
using Business.Entity;

using Common;
using Common.Model;
using Common.UIFrame.Flow;
using Common.UIFrame.View;

using Frame.Area.CarData.ViewModels;
using GalaSoft.MvvmLight.Command;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
#endregion Using Directives

namespace Frame.Area.UserData.ViewModels
{
    /// <summary>
    /// 打印历史记录tab
    /// </summary>
    public class UserDataViewModel : BaseDataViewModel
    {
        private int perPageSize = 10;
        private int currentPage;
        public BalanceEntity balanceentity = null;
        //总页码数
        private int totalPageCount;
        //关键词
        private string keywords = string.Empty;

        //起始日期
        private DateTime datest;

        //结束日期
        private DateTime dateed;

        private ObservableCollection<UserDataView> userdataviewlist = null;

        private ObservableCollection<UserDataView> selectdateview = null;

        private ICommand querycmd;
        private ICommand showdesccommand;
        private ICommand submitcommond;
        private ICommand resetcmd;
        private ICommand delcmd;
        private ICommand sharecmd;

        public ObservableCollection<UserDataView> UserDataViewList
        {
            get => userdataviewlist;
            set { userdataviewlist = value; RaisePropertyChanged("UserDataViewList"); }
        }


        public ObservableCollection<UserDataView> SelectDateView
        {
            get => selectdateview;
            set { selectdateview = value; RaisePropertyChanged("SelectDateView"); }
        }
        public UserDataViewModel()
        {
            CreateModuleItems();
        }
        public BalanceEntity BalanceEntity
        {
            get => balanceentity;
            set { balanceentity = value; RaisePropertyChanged("BalanceEntity"); }
        }
        private void CreateModuleItems()
        {
            this.ModuleItems.CollectionChanged += ModuleItems_CollectionChanged;
            this.CurModuleItem = this.ModuleItems.LastOrDefault();
        }

        /// <summary>
        /// The tab opened last.
        /// </summary>
        public ModuleItemCarInfoEx CurModuleItem { get; set; }

        private void ModuleItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.CurModuleItem = this.ModuleItems.LastOrDefault();
        }
        public int CurrentPage
        {
            get { return currentPage; }
            set { currentPage = value; RaisePropertyChanged("CurrentPage"); }
        }
        public int TotalPageCount
        {
            get { return totalPageCount; }
            set
            {
                totalPageCount = value;
                RaisePropertyChanged("TotalPageCount");

            }
        }
        public string KeyWords
        {
            get
            {
                return keywords;
            }
            set
            {
                keywords = value;
                RaisePropertyChanged("KeyWords");
            }
        }
        public DateTime DateSt
        {
            get { return this.datest; }
            set
            {
                this.datest = value;
                RaisePropertyChanged("DateSt");

            }
        }
        public DateTime DateEd
        {
            get { return this.dateed; }
            set { this.dateed = value; RaisePropertyChanged("DateEd"); }
        }

        public ICommand QueryCmd => querycmd ?? (querycmd = new RelayCommand(OnQuery));

        public ICommand ShowDescCommand => showdesccommand ?? (showdesccommand = new RelayCommand<UserDataView>(OnShowDescAction));

        public void OnShowDescAction(UserDataView viewdata)
        {
            if (viewdata == null)
                return;
#if DEBUG

#else

            //循环传入的数据队列  
            foreach (ModuleItemCarInfoEx item in this.ModuleItems)
            {
                //根据car标题查找当前的值，根据匹配值查找出的条数将两边出现
                if (item.Title.IndexOf(viewdata.title) != -1 && (DateTime.Now - Convert.ToDateTime(item.AddTime)).TotalSeconds < (this.BalanceEntity.PrintLimitDuration))
                {

                    MessageService.Show("打印限制时间中,请稍后再试", "警告");
                    return;
                }
            }


#endif
            this.Open(UserDataBll.Instance.GetUserDataDownLoad(new List<string> { viewdata.id }), viewdata.title, viewdata);
#if FOREIGN // form modules of another product: its print tab, tyre check and wheel balancer forms
            UiController.Instance.ShowModule(viewdata.CarTitle, viewdata.CarTitle, UiMoudleTypeEnum.Print);
            if (this.ActivedModuleItem == null)
            {

                SystemHelper.Current.ShowMessageBox("打印错误请关闭打印管理界面重试", "警告", MessageType.Warning, new[] { MessageResult.OK });

                return;
            }
            this.ActivedModuleItem.Children.SkipRead = true;
            switch (viewdata.AreaType)
            {
                case 1:
                    this.GreateCanvaTab(viewdata.ListPrintText);
                    break;
                case 2:
                case 3:
                    if (ActivedModuleItem.Area == null)
                        ActivedModuleItem.Area = new CarInfoArea();

                    ActivedModuleItem.Area.Status = AreaInfoStatus.Done;
                    ActivedModuleItem.Area.Description = viewdata.ListPrintText[0].Text;
                    ActivedModuleItem.Area.PartTypeCode = viewdata.ListPrintText[0].Type;
                    this.ActivedModuleItem.UpdateStatus(false);
                    break;
                case 4:
                    ActivedModuleItem.Area = new CarInfoArea();
                    ActivedModuleItem.Designer.AddForm(Utils.YueCheClass, Business.Setting.PrintProduceSetting.Instance.StoreData[ModuleTypeEum.ZY], string.Empty);
                    UIElement element = ActivedModuleItem.Designer.Children[0] as UIElement;
                    List<int> comboxSelectIndex = new List<int>();
                    for (int i = 0; i < Math.Max(viewdata.ListPrintText.Count, (element as TyreCheckControl)?.Fields.Count ?? 0); i++)
                    {
                        comboxSelectIndex.Add(0);
                    }
                    for (int i = 0; i < viewdata.ListPrintText.Count; i++)
                    {
                        FormField formField = new FormField
                        {
                            Name = viewdata.ListPrintText[i].Name,

                            SelectedText = viewdata.ListPrintText[i].Text,

                            AreaType = viewdata.ListPrintText[i].AreaType,

                            Type = viewdata.ListPrintText[i].Type,

                            Description = viewdata.ListPrintText[i].Description
                        };
                        if (viewdata.ListPrintText[i].Name == NStringCenter.TiaoCheckLayout)
                        {
                            formField.ComboxSelectIndex = viewdata.ListPrintText[i].Index;
                            for (int j = 0; j < viewdata.ListPrintText.Count; j++)
                            {
                                if (viewdata.ListPrintText[j].Name.IndexOf(viewdata.ListPrintText[j].Text) != -1)
                                {
                                    Queue<FormField> formFields = new Queue<FormField>();
                                    foreach (FormField field in this.ActivedModuleItem.Children.FormFields)
                                    {
                                        if (field.Name != viewdata.ListPrintText[i].Name)
                                            formFields.Enqueue(field);
                                    }
                                    this.ActivedModuleItem.Children.FormFields = formFields;
                                    this.ActivedModuleItem.Children.Additem(formField);
                                    break;

                                }
                            }
                        }
                        //将数据添加到页面再进行动态修改
                        if (element is TyreCheckControl ctrl)
                        {
                            if (formField.Name.IndexOf("Sl") != -1)
                            {
                                ctrl.Table1.ComboxSelectIndex[formField.Name.Replace("Text", "")] = Convert.ToInt32(formField.SelectedText);
                            }
                            else if (formField.Name.IndexOf("Sr") != -1)
                            {
                                ctrl.Table2.ComboxSelectIndex[formField.Name.Replace("Text", "")] = Convert.ToInt32(formField.SelectedText);
                            }
                            else if (formField.Name.IndexOf("ComboxSelectIndex") != -1)
                            {
                            }


                            else
                            {
                                int index = ctrl.Fields.IndexOf(ctrl.Fields.Where(it => it.Type == formField.Type).FirstOrDefault());

                                if (ctrl.Fields[index].AreaType == 1)
                                {
                                    ctrl.CanvasView.Strokes.Clear();

                                    ctrl.Fields[index].ImgSource = formField.ImgSource;
                                }

                                else if (ctrl.Fields[index].AreaType == 2)
                                {
                                    ctrl.Fields[index].SelectedText = formField.SelectedText;
                                }
                                else if (ctrl.Fields[index].AreaType == 3)
                                {
                                    var combox = ctrl.Fields[index];
                                    comboxSelectIndex[index] = formField.ComboxSelectIndex;
                                    combox.ComboxSelectIndex = formField.ComboxSelectIndex;
                                    ctrl.Fields[index] = combox;
                                }
                                else if (ctrl.Fields[index].AreaType == 4)
                                {
                                    ctrl.Fields[index].Description = formField.Description;
                                }
                            }

                        }
                        else
                        { this.ActivedModuleItem.UIElements.Add(formField); }
                    }
                    break;
                //轮胎数据单独处理
                case 5:
                    this.GreateCanvaTab(viewdata.ListPrintText);
                    break;
                //平衡机轮型数据另外处理
                case 6:
                    ActivedModuleItem.Area = new CarInfoArea();
                    this.ActivedModuleItem.Area.StandardWheelTypeCode = viewdata.ListPrintText[0].Type;
                    this.ActivedModuleItem.Area.StandardWheelTypeName = viewdata.ListPrintText[0].Description;
                    this.ActivedModuleItem.UpdateStatus(false);
                    break;
                default:
                    break;
            }
            ActivedModuleItem.SkipRead = false;
            UiController.Instance.ShowView(viewdata.CarTitle);
#endif
        }
        public ICommand SubmitCommond => submitcommond ?? (submitcommond = new RelayCommand(OnSubmitCommond));
        private void OnSubmitCommond()
        {
        }
        public ICommand ResetCmd => resetcmd ?? (resetcmd = new RelayCommand(OnReset));

        public void OnReset()
        {
#if FOREIGN // form fields of another product
            if (this.Fields == null)
                return;
            foreach (var field in this.Fields)
            {
                field.SelectedText = string.Empty;
            }
#endif
            this.KeyWords = string.Empty;
            this.DateSt = DateTime.Parse(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd"));
            this.DateEd = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
        }
        public ICommand DelCmd => delcmd ?? (delcmd = new RelayCommand<UserDataView>(OnDelUserData));

        public ICommand ShareCmd => sharecmd ?? (sharecmd = new RelayCommand<UserDataView>(OnShare));

        /// <summary>
        /// Shares the saved design with the car part it fits: the share window over the design
        /// (its id), its car, and its pattern kept in the local Archive folder under its id.
        /// </summary>
        private void OnShare(UserDataView data)
        {
            if (data == null)
                return;
            var folder = System.IO.Path.Combine(Paths.JalnovoOSData, "Archive");
            var file = UserDataBll.Instance.GetUserDataDownLoad(new List<string> { data.id })?.FirstOrDefault();
            if (file?.data != null)
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(System.IO.Directory.CreateDirectory(folder).FullName, data.id), Convert.FromBase64String(file.data));
            var archives = CarSource(data);
            archives.FsPath = folder;
            var vm = new CanvasView.DataShare.ViewModel.DataShareViewModel((int)EnumCarDataSourceType.搜索结果文件)
            {
                CarModeIds = new List<string> { data.modeId },
                ArchiveId = data.id,
                ModuleItem = new ModuleItemCarInfoEx { Title = data.title, Record = data, Archives = archives }
            };
            new CanvasView.DataShare.View.DataShareWin { DataContext = vm, Owner = Application.Current.MainWindow }.ShowDialog();
        }
        private void OnDelUserData(UserDataView obj)
        {
            if (obj != null)
            {

                //查找是否打开了将要被删除的tab
                Logger.Info(String.Format("删除成功，当前user===============.{0}", obj.id));
                if (UserDataBll.Instance.UserDataRemove(new[] { obj.id }))
                {
                    this.UserDataViewList.Remove(obj);
                    if (this.SelectDateView != null)
                    {
                        this.SelectDateView.Remove(obj);
                    }
                    foreach (ModuleItemCarInfoEx item in this.ModuleItems.Where(m => m.Datas != null && m.Datas.Any(d => d.FlowId == obj.id)).ToList())
                    {
                        this.OnCloseCanvaCmd(item);
                    }
#if FOREIGN // tab items of another product
                    //string输入正则表达式
                    System.Text.RegularExpressions.Regex IntRegex = new System.Text.RegularExpressions.Regex("\\{CarLicense.*(System.*)*}");
                    foreach (MyTabItemModel item in SelectedObjs)
                    {
                        foreach (System.Windows.Documents.Inline li in item.Content.Inlines)
                        {
                            if (IntRegex.IsMatch(li.Name) == true)
                            {
                                var arr = System.Text.RegularExpressions.Regex.Split(li.Name, @"\D+", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                if (Convert.ToInt32(arr[1]) == obj.ID)
                                {
                                    MyTabItemModelExtensions.Instance.RemoveTabItem(item);

                                    this.Logger.Info(String.Format("当前modelWW===============.{0}", this.MenuTabItems));
                                }
                            }
                        }
                    }
#endif
                    LogHelper.Debug($"删除成功，当前user列表大小{this.UserDataViewList.Count}.................");
                }
                else
                {
                    Logger.Info(String.Format("删除失败，当前====={0}", obj.id));
                }


            }
            return;
        }
        public void OnQuery()
        {
            this.CurrentPage = 1;
        }

        /// <summary>
        /// Loads page CurrentPage; the end date counts as a whole day. Unset dates do not filter.
        /// </summary>
        public void Query()
        {
            Paging<UserDataView> page = UserDataBll.Instance.GetUserDataViewList(new Querying<UserDataQueryInput>
            {
                Page = this.CurrentPage,
                Size = this.perPageSize,
                Query = new UserDataQueryInput
                {
                    key = this.KeyWords,
                    start = this.DateSt == default(DateTime) ? null : this.DateSt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    end = this.DateEd == default(DateTime) ? null : this.DateEd.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture)
                }
            });
            if (page == null)
                return;
            foreach (UserDataView data in page.list ?? new List<UserDataView>())
            {
                data.ThumbnailEx = LoadThumbnail(data.thumbnail);
            }
            this.UserDataViewList = new ObservableCollection<UserDataView>(page.list ?? new List<UserDataView>());
            this.SelectDateView = this.UserDataViewList;
            this.TotalPageCount = (page.total + this.perPageSize - 1) / this.perPageSize;
        }

#if FOREIGN // the canvas tab and form designer of another product; ShowDesign opens a design here
        /// <summary>
        /// 生成页面
        /// </summary>
        private bool GreateCanvaTab(List<UserDataView> datas)
        {
            ModuleItemCarInfoEx module = this.ModuleItems.Where(k => k.ItemType == Common.UIFrame.Flow.ModuleTypeEum.Print).FirstOrDefault();

            if (module == null)
            {
                SystemHelper.Current.ShowMessageBox("该类型的界面不存在", "警告", MessageType.Warning, new[] { MessageResult.OK });
                return false;
            }
            module.Area = new CarInfoArea();
            DesignUserCtrl _designUserCtrl = null;
            foreach (DesignUserCtrl child in module.Designer.Children)
            {
                _designUserCtrl = child;
            }
            ActivedModuleItem.Area.Status = AreaInfoStatus.Done;
            if (_designUserCtrl != null)
            {
                foreach (UserDataView data in datas)
                {
                    FormField item = new FormField
                    {
                        Name = data.Name,

                        SelectedText = data.Text,

                        AreaType = data.AreaType,

                        Type = data.Type,

                        ComboxSelectIndex = data.Index,

                        Description = data.Description
                    };
                    switch (item.AreaType)
                    {
                        case 1://图层
                            _designUserCtrl.Strokes.Clear();
                            _designUserCtrl.ImgSource = item.ImgSource;
                            break;
                        case 2://文本段文字
                            _designUserCtrl.SelectedText = item.SelectedText;
                            break;
                        case 3://下拉框
                            _designUserCtrl.ComboxSelectIndex = item.ComboxSelectIndex;
                            break;
                        case 4:
                            item.IsDescription = true;
                            if (_designUserCtrl.Fields.Where(k => k.Type == item.Type).FirstOrDefault() is FormField field)
                            {
                                field.IsDescription = true;
                                field.Description = item.Description;
                            }
                            break;
                        default:
                            break;
                    }
                    switch (item.Type)
                    {
                        case Utils.PaBiChaClass:
                            ActivedModuleItem.Area.PartTypeCode = item.Type;
                            break;
                        case Utils.QianDongLunStandardCode:
                        case Utils.QianDongLunConfigCode:
                            ActivedModuleItem.Area.StandardWheelTypeCode = item.Type;
                            ActivedModuleItem.Area.StandardWheelTypeName = item.SelectedText;
                            break;
                    }
                }
            }
            module.Area.Published = false;
            return true;
        }
#endif

        /// <summary>
        /// A new page is loaded when CurrentPage is set; the page count the query sets loads nothing.
        /// </summary>
        protected override void PropertyChangedEx(string propertyName)
        {
            if (propertyName == nameof(this.CurrentPage))
            {
                this.Query();
            }
        }
        public override void OnCloseCanvaCmd(ModuleItemCarInfoEx obj)
        {
#if FOREIGN // the print tab of another product
            ModuleItemCarInfoEx module = this.ModuleItems.Where(k => k.ItemType == ModuleTypeEum.Print).FirstOrDefault();
            if (module == null)
                return;
            module.Area = new CarInfoArea();
            module.Area.Published = false;
            this.UiController.ShowModule(module);
#endif
            base.OnCloseCanvaCmd(obj);
        }
        public override void SelectModuleItemChange()
        {
        }

        /// <summary>
        /// Each time the area is shown: the balance's limits are taken, the search starts at its
        /// reset state the first time, and the current page is loaded again.
        /// </summary>
        public override void ViewLoaded()
        {
            base.ViewLoaded();
#if FOREIGN // query messages of another product
            if (this.DataContext != null)
            {
                return;
            }
            if (this.CurModuleItem != null)
            {
                //注册前名字需要规定
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<QueryGrid>(this, "UserDataViewModel" + CurModuleItem.ID, OnModuleQueryGrid);
            }
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<QueryGrid>(this, ModuleTypeEum.Print.ToString(), OnPrintQueryGrid);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<QueryGrid>(this, "UserDataViewModel", OnMergeQueryGrid);
#endif
            this.BalanceEntity = AccountInfoCache.Instance.BalanceEntity ?? this.BalanceEntity ?? new BalanceEntity();
            if (this.DateEd == default(DateTime))
                this.OnReset();
            this.CurrentPage = Math.Max(this.CurrentPage, 1);
            this.SelectDateView = this.UserDataViewList;
        }
#if FOREIGN // query messages of another product
        private void OnModuleQueryGrid(QueryGrid query)
        {
            this.SelectDateView = LogPage.GetGridSource(this.UiController.ChangeActivedMenuTabItem, 1000, new DateTime(), DateTime.Now.AddDays(-2), DateTime.Now.AddDays(-5));

            if (query.Agument != null)
            {
                this.ActivedModuleItem = (ModuleItemCarInfoEx)query.Agument;
            }
        }
        private void OnPrintQueryGrid(QueryGrid query)
        {
            this.SelectDateView = LogPage.GetGridSource(this.UiController.ChangeActivedMenuTabItem, 1000, new DateTime(), DateTime.Now.AddDays(-2), DateTime.Now.AddDays(-5));
        }

        private void OnMergeQueryGrid(QueryGrid query)
        {
            //查询页显示的数据集到已打印数据中显示
            if (this.SelectDateView != null && this.SelectDateView.Count > 0 && this.UserDataViewList != null)
            {
                List<UserDataView> lists = this.UserDataViewList.Except(this.SelectDateView).ToList();
                foreach (var item in lists)
                {

                    this.SelectDateView.Add(item);
                }
                this.UserDataViewList = this.SelectDateView;
            }
        }
#endif

    }
}
