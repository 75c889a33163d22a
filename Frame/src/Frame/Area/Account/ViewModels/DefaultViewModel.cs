/*
 * Builds the account home screen's module menu from the account module tree. Assigning
 * SelectModuleItem switches the work module: it releases the function handles of the modules being
 * left and, for some targets, clears or restores the current car. ViewLoaded rebuilds the menu and
 * picks the default module only when nothing is selected yet. It then refreshes the side and top
 * menus and, as its last step, shows the user's pending design drafts (RecoveryDraftListWindow):
 * a draft restored opens in a design tab of my data. Drafts left in the list stay behind
 * CanvasRecoveryReminderCmd, while the other commands open dialogs or processes or navigate to a
 * menu.
 * The menu comes from UserInfoCache.ModuleItems, the balance from AccountInfoCache; the data areas
 * (CarData, UserData, PrintData) are shown by MainViewCtrl over the view models made here. The user
 * info, points log and log upload pages open in the work area (NavigationService), the settings
 * window and the recharge web page (the settings' pay link) as windows. FOREIGN marks code of
 * another product (diagnosis modules, skins, customer data) with no role here.
 */
using Business;
using Business.Cache;
using Business.Entity;
using Business.Entity.Customer;
using CanvasView.Recovery;
using Common.UIFrame.Flow;
using Frame.Area.CarData.View;
using Frame.Area.CarData.ViewModels;
using Frame.Area.Main.View;
using Frame.Area.PrintData.View;
using Frame.Area.PrintData.ViewModels;
using Frame.Area.UserData.View;
using Frame.Area.UserData.ViewModels;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Frame.Area.Account.ViewModels
{
    public class DefaultViewModel : Common.UIFrame.View.ViewModelDefault
    {
        private System.Windows.Visibility _rechargeVisibility = Visibility.Collapsed;

        public System.Windows.Visibility RechargeVisibility
        {
            get { return _rechargeVisibility; }
            set { _rechargeVisibility = value; RaisePropertyChanged("RechargeVisibility"); }
        }

        private string _profileText = string.Empty;
        private System.Windows.Visibility _profileVisibility = Visibility.Collapsed;
        private System.Windows.Visibility _canvasRecoveryReminderVisibility = Visibility.Collapsed;

        /// <summary>
        /// Bound text with change notification; the code shown only stores and raises it.
        /// </summary>
        public string ProfileText
        {
            get { return _profileText; }
            set { _profileText = value; RaisePropertyChanged("ProfileText"); }
        }

        /// <summary>
        /// Set by OnProfile from the skin's profile visibility.
        /// </summary>
        public System.Windows.Visibility ProfileVisibility
        {
            get { return _profileVisibility; }
            set { _profileVisibility = value; RaisePropertyChanged("ProfileVisibility"); }
        }

        /// <summary>
        /// Shown while the recovery store reports pending drafts; RefreshCanvasRecoveryReminder
        /// sets it and falls back to Visible if that check throws.
        /// </summary>
        public System.Windows.Visibility CanvasRecoveryReminderVisibility
        {
            get { return _canvasRecoveryReminderVisibility; }
            set { _canvasRecoveryReminderVisibility = value; RaisePropertyChanged("CanvasRecoveryReminderVisibility"); }
        }

        public BitmapImage customerdata;
        private bool _canvasRecoveryReminderSubscribed;
        public BitmapImage CustomerData
        {
            set
            {
                customerdata = value;
                RaisePropertyChanged("CustomerData");
            }
            get
            {
                return customerdata;
            }
        }

#if FOREIGN // licence setting of another product
        /// <summary>
        /// Read straight from the licence setting on every get, with no change notification, so
        /// bindings see a new value only when they re-read it.
        /// </summary>
        public bool CustomHomePage
        { get { return Frame.HMI.UserData.LicSetting.CustomHomePage; } }
#endif

        private string groupname;
        public string GroupName
        {
            get { return groupname; }
            set { groupname = value; }
        }

        /// <summary>
        /// Created once in the constructor; the menu, busy state and recovery dialog owner all go
        /// through this instance.
        /// </summary>
        public MainViewCtrl mainviewctrl;
        private LeftMenu leftMenu;
        private TopMenu topmenu;
        public MainViewCtrl MainViewCtrl { get { return this.mainviewctrl; } }
        public LeftMenu LeftMenu { get { return this.leftMenu; } }
        public TopMenu TopMenu { get { return this.topmenu; } }

        private string version;
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        private string rechargeurl;
        ///<summary>充值地址</summary>
        public string ReChargeUrl
        {
            get { return rechargeurl; }
            set { rechargeurl = value; }
        }

        private System.Windows.Threading.DispatcherTimer distimer;
        private CarDataViewModel cardataviewmodel;
        private UserDataViewModel userdataviewmodel;
        private PrintDataViewModel printdataviewmodel;
        public CarDataViewModel CarListViewModel { get { return this.cardataviewmodel; } }
        public UserDataViewModel UserDataViewModel { get { return this.userdataviewmodel; } }
        public PrintDataViewModel PrintDataViewModel { get { return this.printdataviewmodel; } }
        private int nettype;

        public int NetType
        {
            get { return nettype; }
            set { nettype = value; }
        }

        private string copyright;
        public string Copyright
        {
            get { return copyright; }
            set { copyright = value; RaisePropertyChanged("Copyright"); }
        }

        private ObservableCollection<ModuleItemEx> _moduleitems;
        ///<summary>界面模块菜单</summary>
        public ObservableCollection<ModuleItemEx> ModuleItems
        {
            get { return _moduleitems; }
            set { _moduleitems = value; RaisePropertyChanged("ModuleItems"); }
        }

        private ModuleItemEx _selectmodulepre;
        private ModuleItemEx _selectmoduleitem;
        /// <summary>
        /// Selecting a module goes through this setter: SetBusy runs first, then the
        /// SelectModuleItem notification makes vm_PropertyChanged clear IsBusy, and only then does
        /// SelectModuleItemChange switch handles. Assigning the same item again returns at once, so
        /// nothing is re-released.
        /// </summary>
        public ModuleItemEx SelectModuleItem
        {
            get { return _selectmoduleitem; }
            set
            {
                if (_selectmoduleitem == value) return;
                _selectmodulepre = _selectmoduleitem;
                MainViewCtrl.SetBusy();
                _selectmoduleitem = value;
                RaisePropertyChanged(nameof(SelectModuleItem));
                // UserName is computed on each get, so it is re-raised here to refresh the
                // displayed user after every switch.
                RaisePropertyChanged(() => UserName);
                SelectModuleItemChange();
            }
        }

        /// <summary>
        /// Evaluated on every read: the loaded user's name, else the name logged in with, else an
        /// empty string.
        /// </summary>
        public string UserName
        {
            get
            {
                return UserInfoCache.Instance.userInfo?.Name ?? AccountInfoCache.Instance.LoginInfo?.usreName ?? string.Empty;
            }
        }

        private object ViewInfo { get; set; }
        public object NowView { get; set; }
        private object wz;

        public BalanceEntity balanceentity;
        public BalanceEntity BalanceEntity
        {
            get { return balanceentity; }
            set { balanceentity = value; }
        }

        /// <summary>
        /// MainViewCtrl must exist before CreateModuleItems, because a later assignment to
        /// SelectModuleItem calls MainViewCtrl.SetBusy.
        /// </summary>
        public DefaultViewModel()
        {
            LW.WriteLog("UIFlow_AccountMain created");
            WriteSessionMarker("MainWindowShown", "UIFlow_AccountMain factory window shown");
            LoadColour();
            BalanceEntity = new BalanceEntity();
            mainviewctrl = new MainViewCtrl();
            leftMenu = new LeftMenu();
            topmenu = new TopMenu();
            userdataviewmodel = new UserDataViewModel();
            printdataviewmodel = new PrintDataViewModel();
            cardataviewmodel = new CarDataViewModel();
            // The menu's data areas: each shows over its view model, which loads when the area is shown.
            // Each view is built once, so the design tab its content holds stays in one host.
            var cardataview = new Lazy<CarDataDefault>(() => new CarDataDefault { DataContext = cardataviewmodel });
            var userdataview = new Lazy<UserDataDefaultView>(() => new UserDataDefaultView { DataContext = userdataviewmodel });
            var printdataview = new Lazy<PrintDataDefaultView>(() => new PrintDataDefaultView { DataContext = printdataviewmodel });
            MainViewCtrl.Areas["CarData"] = m => { cardataviewmodel.ViewLoaded(); return cardataview.Value; };
            MainViewCtrl.Areas["UserData"] = m => { userdataviewmodel.ViewLoaded(); return userdataview.Value; };
            MainViewCtrl.Areas["PrintData"] = m => { printdataviewmodel.ViewLoaded(); return printdataview.Value; };

            CreateModuleItems();

            // Subscribed last, so only later property changes reach vm_PropertyChanged; it reacts
            // only to SelectModuleItem.
            PropertyChanged += vm_PropertyChanged;
        }

        /// <summary>
        /// Runs each time the view loads, and the order matters: the menu is rebuilt before the
        /// default module is chosen, the busy flag is cleared before the area is re-arranged, and
        /// the recovery check comes last once the layout is in place.
        /// </summary>
        public override void ViewLoaded()
        {
            LW.WriteLog("UIFlow_AccountMain factory window loaded");
            WriteSessionMarker("AppLoaded", "UIFlow_AccountMain factory window loaded");

            base.ViewLoaded();
            // ViewUnLoaded detaches vm_PropertyChanged; detaching before attaching keeps exactly
            // one handler on the first load too.
            PropertyChanged -= vm_PropertyChanged;
            PropertyChanged += vm_PropertyChanged;
            BalanceEntity = AccountInfoCache.Instance.BalanceEntity ?? BalanceEntity;
            // Clearing before CreateModuleItems matters, because CreateModuleItems skips any item
            // whose ParameterConvert is already present, so without the clear the menu would keep
            // the items it already had.
            ModuleItems.Clear();
            CreateModuleItems();
#if FOREIGN // area module tree and reminder module of another product
            // The area's current module is appended only when it has children of its own, so an
            // empty group never appears as a menu entry.
            if (VMContentControl.AreaSelectModuleItem != null && VMContentControl.AreaSelectModuleItem.ModuleItems.Count > 0)
                ModuleItems.Add(VMContentControl.AreaSelectModuleItem);

            // Null when the tree has no reminder module; CarListViewModel then has no module to
            // work with.
            CarListViewModel.Module = ModuleItems.FirstOrDefault(m => m.ModuleName == cls_DataBaseID.ReminderManger);
#endif
            // A selection made earlier survives a reload; the module flagged IsDefault is used
            // only the first time.
            if (SelectModuleItem == null)
                SelectModuleItem = ModuleItems.FirstOrDefault(m => m.IsDefault);

            LoadXaml();
            distimer = new DispatcherTimer();
            distimer.Interval = TimeSpan.FromSeconds(60);
            distimer.Tick += distimer_Tick;
            distimer.Start();
            pingThread();
            MainViewCtrl.IsBusy = false;
            if (MainViewCtrl != null && MainViewCtrl.AreaRegion != null)
                MainViewCtrl.AreaRegion.InvalidateArrange();

            // Menu refresh failures are written as a session marker and not rethrown, so the
            // recovery check below still runs.
            try
            {
                LeftMenu?.MarkVisibleModuleItemsChanged();
                LeftMenu?.FreezeSessionMenuState();
                if (TopMenu != null)
                    TopMenu.RefreshTitleText();

                WriteSessionMarker("UIFlowFactoryBoundary",
                    "UIFlow_AccountMain factory uses default right-side module initialization; pure narrowing factory will bypass it later");
            }
            catch (Exception ex)
            {
                WriteSessionMarker("UIFlowFactoryPurityError", ex.GetType().Name + ": " + ex.Message);
            }

            CheckRecoveryDrafts();
        }

        private static void WriteSessionMarker(string name, string text)
        {
            LW.WriteLog(name + ": " + text);
        }

        /// <summary>
        /// Finds the window to own the recovery list (the main window when MainViewCtrl has none)
        /// and, once the main layout has finished, shows the user's pending drafts there.
        /// </summary>
        private void CheckRecoveryDrafts()
        {
            var owner = (MainViewCtrl == null ? null : Window.GetWindow(MainViewCtrl)) ?? Application.Current.MainWindow;
            // Detaching before attaching keeps exactly one handler on the static event when
            // ViewLoaded runs more than once.
            CanvasView.Recovery.CanvasRecoveryStartup.DeferredDraftsChanged -= CanvasRecoveryStartup_DeferredDraftsChanged;
            CanvasView.Recovery.CanvasRecoveryStartup.DeferredDraftsChanged += CanvasRecoveryStartup_DeferredDraftsChanged;
            // Posted to the dispatcher instead of running inline, so the draft list opens after
            // the main layout has finished.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                CanvasView.Recovery.CanvasRecoveryStartup.CheckAndPrompt(owner, OpenRecoveryDraft)));
        }

        /// <summary>
        /// Posts to the application dispatcher so the reminder is refreshed on the UI thread,
        /// whatever thread raised the event.
        /// </summary>
        private void CanvasRecoveryStartup_DeferredDraftsChanged(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(RefreshCanvasRecoveryReminder));
        }

        private void RefreshCanvasRecoveryReminder()
        {
            try
            {
                CanvasRecoveryReminderVisibility = CanvasView.Recovery.CanvasRecoveryStartup.HasDeferredDrafts
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
            catch
            {
                CanvasRecoveryReminderVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Only a null draft is rejected; the draft opens in a design tab of my data, which is
        /// shown. The name is looked for among the top-level items first, then among the children
        /// of the first item, with names trimmed and null names treated as empty.
        /// </summary>
        private bool OpenRecoveryDraft(CanvasRecoveryDraft draft)
        {
            if (draft == null)
                return false;

            var moduleName = "UserData";
            ModuleItemEx item = ModuleItems.FirstOrDefault(i =>
                               (i.ModuleName ?? "").Trim() == moduleName)
                           ?? (ModuleItems.Count > 0 ? ModuleItems[0].Children.FirstOrDefault(i =>
                               (i.ModuleName ?? "").Trim() == moduleName) : null);
            if (item == null)
                return false;

            // Selecting the item runs the normal module switch through the setter; if it is
            // already selected, nothing happens.
            SelectModuleItem = item;
            return userdataviewmodel.OpenRecoveryDraft(draft);
        }

        /// <summary>
        /// Stops and detaches the timer, then unsubscribes from the static recovery event so that
        /// event no longer references this instance after unload.
        /// </summary>
        public override void ViewUnLoaded()
        {
            if (distimer != null)
            {
                distimer.Stop();
                distimer.Tick -= distimer_Tick;
                distimer = null;
            }
            CanvasView.Recovery.CanvasRecoveryStartup.DeferredDraftsChanged -= CanvasRecoveryStartup_DeferredDraftsChanged;

            base.ViewUnLoaded();
            PropertyChanged -= vm_PropertyChanged;
        }

        ///<summary>加载界面颜色</summary>
        public void LoadColour()
        {
        }

        public void LoadXaml()
        {
        }

#if FOREIGN // customer data download of another product (no caller)
        /// <summary>
        /// The brand is resolved only to decide whether to write the log line; the download is
        /// queued with the given name and md5 for every brand.
        /// </summary>
        public void ReloadCustomerData(string name, string md5)
        {
            Business.RuntimeAdapter.WriteRuntimeLog("ReloadCustomerData enter name=" + name + " md5=" + md5);
            // The current Path is used as the customer folder when it already contains the
            // user-data customer subfolder; otherwise CustomerDataPath is used. The folder is
            // created if it is missing.
            string path = Path.Contains(Path.UserDataPath + @"\Cusmmer") ? Path : Path.CustomerDataPath;
            Directory.CreateDirectory(path);
            string Dirpath = path + name;

            // 读取当前品牌：优先 ActiveBrand，否则从客户文件第 3 行读取
            string brand = Business.PathInput.ActiveBrand;
            if (string.IsNullOrWhiteSpace(brand))
            {
                try
                {
                    string versionFile = Path + cls_DataBaseID.CustomerFile;
                    if (System.IO.File.Exists(versionFile))
                    {
                        // Opened with FileShare.ReadWrite so the file can still be read while
                        // another handle has it open for writing; any read error is swallowed and
                        // the brand stays blank.
                        using (FileStream fs = new FileStream(versionFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                        {
                            string line;
                            // Reading stops at the third line; if the file has fewer than three
                            // lines, the brand remains empty.
                            for (int i = 0; (line = sr.ReadLine()) != null; i++)
                            {
                                // 第3行（索引2）是品牌字段
                                if (i == 2)
                                {
                                    brand = line.Trim();
                                    break;
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            if (!cls_DataBaseID.IsCarCrx80(brand)) {
                Business.RuntimeAdapter.WriteRuntimeLog("The current UserReloadCustomerData");
            }
            CustomerConfigUriHelper.QueueConfigDataDownload(name, md5);
            return;
        }
#endif

        private void fishZip()
        {
        }

        private void UpNum(double index, double num)
        {
        }

        /// <summary>
        /// Pairs with the SelectModuleItem setter: the setter sets MainViewCtrl busy, and this
        /// handler clears it as soon as the selection notification is raised.
        /// </summary>
        protected void vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectModuleItem))
            {
                MainViewCtrl.IsBusy = false;
            }

        }

        protected override void PropertyChangedEx(string propertyName)
        {

        }

        /// <summary>
        /// Each branch releases the function handles of the modules being left, passed as one
        /// bracketed string. Leaving for the vehicle status module, for example, passes " [
        /// DiagnosisProcStatus , CarCareAgent , ReminderManger , RemoteBootRepair ]" with the
        /// constants' values in place of the names.
        /// </summary>
        private void SelectModuleItemChange()
        {
            try
            {
                if (SelectModuleItem == null)
                    return;
#if FOREIGN // diagnosis modules of another product

                // 胶囊型子菜单直接点击，需要保留正在编辑的诊断现场。
                if (SelectModuleItem.ModuleName == cls_DataBaseID.DiagnosisProcStatus ||
                    SelectModuleItem.ModuleName == cls_DataBaseID.HandReading)
                {
                    // Waits up to 5000 ms for the open canvas to suspend; on timeout the switch is
                    // only logged and still continues. HandReading matches no branch below, so it
                    // then ends in the final branch and releases all five handles.
                    if (!DefaultViewModelUiFrameHelper.TrySuspendCurrentCanvasBeforeSwitch(
                            SelectModuleItem.ModuleName, currentParent: null, timeoutMs: 5000))
                    {
                        Business.RuntimeAdapter.WriteRuntimeLog(
                            "AccountMain SelectModuleItemChange " + SelectModuleItem.ModuleName +
                            " current canvas suspend timeout; continue switch");
                    }
                }

                if (SelectModuleItem.ModuleName == cls_DataBaseID.CarCareAgent)
                {
                    // The selected car is cleared first and then the "cloudSync" backup is
                    // restored, so the restored selection is not wiped by the clear.
                    Business.RuntimeAdapter.ClearSelectedCar();
                    DefaultViewModelUiFrameHelper.RestoreCarSelectionBackup("cloudSync");
                    Business.RuntimeAdapter.ReleaseFunctionHandle(string.Concat(" [ ", cls_DataBaseID.DiagnosisProcStatus, " , ",
                                                cls_DataBaseID.VechcleStatus, " , " ,
                                                cls_DataBaseID.ReminderManger, " , ",
                                                cls_DataBaseID.RemoteBootRepair, " ]"));

                    var moduleName = cls_DataBaseID.CarCareAgent;
                    Lang.TryActivateRightModuleTab(moduleName);
                    //配置服务
                    Frame.HMI.UserData.LicSetting.SetAppSetting(false, Frame.HMI.UserData.cls_DataBaseID.CloudSyncRetryEndTime);
                }
                else if (SelectModuleItem.ModuleName == cls_DataBaseID.VechcleStatus)
                {
                    Business.RuntimeAdapter.DiagnosisFunctionLastName = null;
                    // 切到函数功能（传感器数据）时，从 AppSettings["VINNumber"] 恢复当前车辆，
                    // 否则工作流函数选择菜单会因为 CurrentCar 为空而一直保持未选中状态。
                    if (Lang.RestoreCurrentCarFromAppSetting())
                    {
                        Business.RuntimeAdapter.WriteRuntimeLog("AccountMain SelectModuleItemChange RestoreCurrentCarFromAppSetting ok");
                    }
                    Business.RuntimeAdapter.ReleaseFunctionHandle(string.Concat(" [ ", cls_DataBaseID.DiagnosisProcStatus, " , ",
                                               cls_DataBaseID.CarCareAgent, " , ",
                                               cls_DataBaseID.ReminderManger, " , ",
                                               cls_DataBaseID.RemoteBootRepair, " ]"));
                }
                else if (SelectModuleItem.ModuleName == cls_DataBaseID.ReminderManger
                         || SelectModuleItem.ModuleName == cls_DataBaseID.RemoteBootRepair)
                {
                    Business.RuntimeAdapter.DiagnosisFunctionLastName = null;
                    Business.RuntimeAdapter.ReleaseFunctionHandle(string.Concat(" [ ", cls_DataBaseID.DiagnosisProcStatus, " , ",
                                                cls_DataBaseID.CarCareAgent, " , ",
                                                cls_DataBaseID.VechcleStatus, " ]"));
                }
                else if (SelectModuleItem.ModuleName == cls_DataBaseID.DiagnosisProcStatus)
                {
                    var moduleName = cls_DataBaseID.DiagnosisProcStatus;
                    Lang.TryActivateRightModuleTab(moduleName);

                    // 首次点击"诊断流程步骤"时清除函数选择，让 CanvasView 自动弹选择对话框
                    Business.RuntimeAdapter.DiagnosisFunctionLastName = null;

                    // The diagnosis module releases every handle except its own.
                    Business.RuntimeAdapter.ReleaseFunctionHandle(string.Concat(" [ ", cls_DataBaseID.CarCareAgent, " , ",
                                                cls_DataBaseID.VechcleStatus, " , " ,
                                                cls_DataBaseID.ReminderManger, " , ",
                                                cls_DataBaseID.RemoteBootRepair,
                                                " ]"));
                }
                else
                {
                    // Any other module, HandReading included, releases all five handles.
                    Business.RuntimeAdapter.DiagnosisFunctionLastName = null;
                    Business.RuntimeAdapter.ReleaseFunctionHandle(
                        " [ " + cls_DataBaseID.DiagnosisProcStatus + " , " + cls_DataBaseID.CarCareAgent + " , " +
                                   cls_DataBaseID.VechcleStatus + " , " + cls_DataBaseID.ReminderManger + " , " +
                                   cls_DataBaseID.RemoteBootRepair + " ]");
                }

            }
#endif
            }
            catch (Exception ex)
            {
                // On failure the exception is logged, the view is set busy again, and the failed
                // item is stored as the area's current module.
                LW.WriteLog("AccountMain SelectModuleItemChange exception: " + ex);
                MainViewCtrl.SetBusy();
            }

        }


        /// <summary>
        /// Takes the account module tree and adds only the items marked ShowInApplicationModule,
        /// skipping any whose ParameterConvert is already in the collection. Duplicates in the tree
        /// and repeated calls without a Clear therefore add nothing.
        /// </summary>
        private void CreateModuleItems()
        {
            var items = UserInfoCache.Instance.ModuleItems ?? new List<ModuleItemEx>();
            if (ModuleItems == null)
                ModuleItems = new ObservableCollection<ModuleItemEx>();
            foreach (var item in items.Where(i => i.ShowInApplicationModule))
            {
                if (ModuleItems.All(i => i.ParameterConvert != item.ParameterConvert))
                {
                    ModuleItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Pushes a nested dispatcher frame that ends only when the Background-priority ExitFrame
        /// callback runs, so every pending operation of higher priority, such as layout and
        /// rendering, is processed before this returns.
        /// </summary>
        public static void DoEvents()
        {
            DispatcherFrame f = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
            new DispatcherOperationCallback(ExitFrame), f);
            Dispatcher.PushFrame(f);
        }

        private static object ExitFrame(object state)
        {
            ((DispatcherFrame)state).Continue = false;
            return null;
        }

        private ICommand finddatacmd;
        public ICommand FindDataCmd
        {
            get
            {
                return finddatacmd;
            }
        }

#if FOREIGN // customer data tool of another product
        private void OnFindData()
        {
            // Starts the executable under the current Path with the process's default working
            // directory.
            Process.Start(Path + cls_DataBaseID.ExecutableFileCustomer);
        }
#endif

        private ICommand cmdrecharge;
        public ICommand CmdReCharge
        {
            get
            {
                if (cmdrecharge == null)
                {
                    cmdrecharge = new RelayCommand(OnRecharge);
                }
                return cmdrecharge;
            }
        }


        /// <summary>
        /// 充值: the pay page the settings name, in the web page window.
        /// </summary>
        private void OnRecharge()
        {
            ReChargeUrl = Plugin.ViewModel.WebViewerViewModel.LinkAddress("pay");
            var viewer = new Plugin.View.WebViewer { DataContext = new Plugin.ViewModel.WebViewerViewModel() };
            viewer.Owner = Application.Current.MainWindow;
            viewer.Show(ReChargeUrl);
        }


        private ICommand cmdToDataCentre;
        public ICommand CmdToDataCentre
        {
            get
            {
                if (cmdToDataCentre == null)
                {
#if FOREIGN
                    cmdToDataCentre = new RelayCommand(OnDataCentre);
#endif
                }

                return cmdToDataCentre;
            }
        }

#if FOREIGN // data centre tool of another product
        private static string GetQuaronixMenuText(string resourceName, string fallback)
        {
            var text = Business.Resources.MsgRd.Get(resourceName);
            return string.IsNullOrWhiteSpace(text) ? fallback : text;
        }

        private void OnDataCentre()
        {
            ProcessStartInfo pStart = new ProcessStartInfo();
            pStart.FileName = Path + cls_DataBaseID.ExecutableFileCustomer;
            pStart.WorkingDirectory = "Basic";
            // The working directory "Basic" is relative, so it resolves against the current
            // process directory.
            Process.Start(pStart);
        }
#endif


        private ICommand customerinfocmd;
        public ICommand CustomerInfoCmd
        {
            get
            {
                if (customerinfocmd == null)
                {
                    customerinfocmd = new RelayCommand(OnCustomerInfoCmd);
                }
                return customerinfocmd;
            }
        }

        private ICommand payloginfocmd;
        public ICommand PayLogInfoCmd
        {
            get
            {
                if (payloginfocmd == null)
                {
                    payloginfocmd = new RelayCommand(OnPayLogInfoCmd);
                }
                return payloginfocmd;
            }
        }

        /// <summary>
        /// The points log page opens in the work area, over the module shown.
        /// </summary>
        private void OnPayLogInfoCmd()
        {
            NavigationService.PushModal(new Home.View.AccountLogList());
#if FOREIGN // pay log dialog over the users table of another product
            if (dataBaseAccess.IsOpenConnect(cls_DataBaseID.TableUsers, Call.connectstr))
            {
                Frame.Area.Account.Views.PayLog.PayLog cPayLog = new Frame.Area.Account.Views.PayLog.PayLog();
                object userObj = UserInfo.FilePath.CreateDataFormr(null, UserInfo.cls_DataBaseID.TableUsers, null, null);
                if (userObj != null)
                {
                    cPayLog.ShowDialog();
                }
            }
#endif
        }

        private ICommand uploadcmd;
        public ICommand UpLoadCmd
        {
            get
            {
                if (uploadcmd == null)
                {
                    uploadcmd = new RelayCommand(OnUpLoad);
                }
                return uploadcmd;
            }
        }

        private void OnUpLoad()
        {
            NavigationService.PushModal(new Home.View.UpLoadLog());
        }

        private ICommand _canvasRecoveryReminderCmd;
        public ICommand CanvasRecoveryReminderCmd
        {
            get
            {
                // Built once. CanExecute is HasDeferredDrafts: the drafts found at the start and
                // not yet restored or deleted (an ignored list leaves them there).
                return _canvasRecoveryReminderCmd ?? (_canvasRecoveryReminderCmd = new RelayCommand(() =>
                {
                    var ownerWindow = MainViewCtrl == null ? null : Window.GetWindow(MainViewCtrl);
                    CanvasView.Recovery.CanvasRecoveryStartup.ShowDeferredDrafts(ownerWindow ?? Application.Current.MainWindow, OpenRecoveryDraft);
                    RefreshCanvasRecoveryReminder();
                }, () => CanvasView.Recovery.CanvasRecoveryStartup.HasDeferredDrafts));
            }
        }

        private ICommand _settingCmd;
        public ICommand SettingCmd
        {
            get { return _settingCmd ?? (_settingCmd = new RelayCommand(OnSetting)); }
        }

        private ICommand _rechargePackageCmd;
        public ICommand RechargePackageCmd
        {
            get { return _rechargePackageCmd ?? (_rechargePackageCmd = new RelayCommand(OnRechargePackage)); }
        }

        private ICommand _profileCmd;
        public ICommand ProfileCmd
        {
            get { return _profileCmd ?? (_profileCmd = new RelayCommand<string>(OnProfile)); }
        }

        /// <summary>
        /// Like OnPayLogInfoCmd, with the user info page (the Home module's page).
        /// </summary>
        private void OnCustomerInfoCmd()
        {
            NavigationService.PushModal(new Home.View.UserInfo());
#if FOREIGN // customer info dialog over the users table of another product
            if (dataBaseAccess.IsOpenConnect(cls_DataBaseID.TableUsers, Call.connectstr))
            {
                Frame.Area.Account.Views.CustomerInfo.CustomerInfo cCustomerInfo = new Frame.Area.Account.Views.CustomerInfo.CustomerInfo();
                object userObj = UserInfo.FilePath.CreateDataFormr(null, UserInfo.cls_DataBaseID.TableUsers, null, null);
                if (userObj != null)
                {
                    cCustomerInfo.UserInfo = ((UserObj)userObj);
                    cCustomerInfo.ShowDialog();
                }
            }
#endif
        }

        private void pingThread()
        {
        }


        /// <summary>
        /// Opens the settings window (language and print unit) over the shell; its close button
        /// closes it.
        /// </summary>
        public void OnSetting()
        {
            var setting = new Setting.ViewModels.IndexViewModel();
            var window = new Setting.View.Index { DataContext = setting, Owner = Application.Current.MainWindow };
            setting.CloseAction = o => window.Close();
            window.ShowDialog();
#if FOREIGN // skin dialog of another product
            if (VMContentControl.AreaSelectModuleItem == null)
                return;

            DispatcherOperationCallback exitFrameCallBack = delegate (object arg) {
                DispatcherFrame frame = arg as DispatcherFrame;
                PageSkinColor pageSkinColor = new PageSkinColor(VMContentControl.AreaSelectModuleItem);
                pageSkinColor.ShowDialog();
                // If the user closes the dialog without applying, the frame still ends, but no
                // skin or canvas theme is refreshed.
                if (!pageSkinColor.Applied)
                {
                    if (frame != null)
                        frame.Continue = false;
                    return null;
                }
                // The skin is applied first and then every canvas detail host is refreshed, so the
                // canvases pick up the new skin.
                SysConfig.ApplyCurrentFromskins(true);
                CanvasView.Canvas.CanvasThemeHelper.RefreshAllCanvasDetailHosts();

                if (frame != null)
                    frame.Continue = false;
                return null;
            };
            DispatcherFrame exitFrame = new DispatcherFrame();
            exitFrame.Continue = true;
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, exitFrameCallBack, exitFrame);
            Dispatcher.PushFrame(exitFrame);
#endif
        }

        /// <summary>
        /// Does nothing when no Buy module is found in the skin.
        /// </summary>
        public void OnRechargePackage()
        {
#if FOREIGN // skin module lookup of another product
            var m = Frame.SKIN.SkinResolver.FindModuleItem(cls_DataBaseID.Buy);
            if (m == null)
                return;
            Client.ComDiagnosis.Interface.PlatformServices.NavigateToMenu(m);
#endif
        }

        public void OnProfile(string view)
        {
#if FOREIGN // skin profile card and licence setting of another product

            // A blank or whitespace view clears the override by passing null; any other value is
            // trimmed first, so " card " becomes "card".
            Frame.SKIN.SkinResolver.ApplyProfileCardOverride(string.IsNullOrWhiteSpace(view) ? null : view.Trim());
            Visibility visibility;
            visibility = SKinResource.ProfileVisibility == ColorScheme.VisibilityPublic.Visible ? Visibility.Visible : Visibility.Collapsed;
            ProfileVisibility = visibility;

            string t = Frame.HMI.UserData.LicSetting.KeyAccount10Text ?? "";
            // Any non-empty text other than "0" is reset to "0": "3" becomes "0", while an empty
            // string and "0" stay as they are.
            if (!string.IsNullOrEmpty(t) && t != "0")
            {
                Frame.HMI.UserData.LicSetting.KeyAccount10Text = "0";
            }
            // RechargeVisibility mirrors the licence setting and becomes Visible only when that
            // setting is Visible.
            visibility = Frame.HMI.UserData.LicSetting.KeyAccount10Visibility == System.Windows.Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
            RechargeVisibility = visibility;
#endif
        }

        void distimer_Tick(object sender, EventArgs e)
        {

        }
    }

}
