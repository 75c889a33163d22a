/*
 * View model behind the share dialog. ViewLoaded takes the single entry in CarFileIds or
 * CarModeIds, derives SourceId and a placeholder BrandSelected from it, and for archive sources
 * also loads the part list. The save commands validate the input, set CanEdit false and run a
 * share call on a thread-pool thread. On success they show a toast and close the dialog; on
 * failure they go back through DispatcherUiAction to show a message and turn editing back on. The
 * shares go to the cloud through UserVersionBll: a catalogue file (UserVersionSysPublic), a saved
 * design (UserVersionArchive), a saved design filed under a part (UserVersionNewPublic).
 * SourceType decides which share call runs, and ModuleItem must be set before ViewLoaded because
 * every path reads it.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Business.Entity;
using Business.Entity.Car;
using Business.Entity.CarPart;
using Business.Bll;
using Business.Entity.UserVersionData;
using CanvasView.DataShare.View;
using CanvasView.Tools;
using Common.Model;
using Common.UIFrame.Flow;
using Common.UIFrame.View;
using GalaSoft.MvvmLight.Command;
using SKIN.BaseControl;
using System.Threading;
using System.IO;

namespace CanvasView.DataShare.ViewModel
{
    public class DataShareViewModel : ViewModelDefault
    {
        /// <summary>
        /// The caller's sourceType decides which branch ViewLoaded and OnShareNew take, so it must
        /// be one of the EnumCarDataSourceType values cast to int, or 0.
        /// </summary>
        public DataShareViewModel(int sourceType)
        {
            this.SourceType = sourceType;

            // This is a plain assignment, so the lambda from the most recently built instance
            // replaces any earlier one; the lambda only sets CanEdit back to true.
            SKINManager.CloseProgressFn = () =>
            {
                this.CanEdit = true;
            };
        }
        private bool canedit;
        /// <summary>
        /// Bound flag that is cleared while a submission runs and set true again on failure, on
        /// cancel or from the progress-close hook; assigning the current value raises no change
        /// notification.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                return this.canedit;
            }
            set
            {
                if (this.canedit != value)
                {
                    this.canedit = value;
                    RaisePropertyChanged("CanEdit");
                }
            }
        }
        private int sourcetype;
        /// <summary>
        /// Compared with EnumCarDataSourceType values cast to int. ViewLoaded sends both 0 and 车型文件
        /// down the car-file path.
        /// </summary>
        public int SourceType
        {
            get
            {
                return this.sourcetype;
            }
            set
            {
                if (this.sourcetype != value)
                {
                    this.sourcetype = value;
                    RaisePropertyChanged("SourceType");
                }
            }
        }
        private string sourceno;
        /// <summary>
        /// Passed to ShareArchive. In the 搜索结果文件 branch, a null or empty value falls back to
        /// SourceId.
        /// </summary>
        public string SourceNo
        {
            get
            {
                return this.sourceno;
            }
            set
            {
                if (this.sourceno != value)
                {
                    this.sourceno = value;
                    RaisePropertyChanged("SourceNo");
                }
            }
        }
        private string sourceid;
        /// <summary>
        /// ViewLoaded fills this from a path. For example, the car-file entry "B01\F77" gives
        /// "F77", and the archive id "a\b/c" gives "c". It becomes the shared file or archive id
        /// and, in OnSysFilePublic, the name of the copied file.
        /// </summary>
        public string SourceId
        {
            get
            {
                return this.sourceid;
            }
            set
            {
                if (this.sourceid != value)
                {
                    this.sourceid = value;
                    RaisePropertyChanged("SourceId");
                }
            }
        }
        private List<string> carfileids;
        /// <summary>
        /// For SourceType 0 or 车型文件, ViewLoaded reads Count on this list, so it must be non-null.
        /// Only a one-element list changes BrandSelected and SourceId.
        /// </summary>
        public List<string> CarFileIds
        {
            get
            {
                return this.carfileids;
            }
            set
            {
                if (this.carfileids != value)
                {
                    this.carfileids = value;
                    RaisePropertyChanged("CarFileIds");
                }
            }
        }
        private List<string> carmodeids;
        /// <summary>
        /// Used by ViewLoaded for all other source types; it must be non-null, and only a single
        /// entry sets BrandSelected and loads the parts.
        /// </summary>
        public List<string> CarModeIds
        {
            get
            {
                return this.carmodeids;
            }
            set
            {
                if (this.carmodeids != value)
                {
                    this.carmodeids = value;
                    RaisePropertyChanged("CarModeIds");
                }
            }
        }
        private string archiveid;
        /// <summary>
        /// Only its last segment is used, after backslashes are turned into slashes, and it becomes
        /// SourceId in ViewLoaded.
        /// </summary>
        public string ArchiveId
        {
            get
            {
                return this.archiveid;
            }
            set
            {
                if (this.archiveid != value)
                {
                    this.archiveid = value;
                    RaisePropertyChanged("ArchiveId");
                }
            }
        }
        private string archiveno;
        public string ArchiveNo
        {
            get
            {
                return this.archiveno;
            }
            set
            {
                if (this.archiveno != value)
                {
                    this.archiveno = value;
                    RaisePropertyChanged("ArchiveNo");
                }
            }
        }
        private string titlecontent;
        /// <summary>
        /// Supplies Brands (SerieId, YearBegin) for car-file shares and Archives (SerieId,
        /// YearBegin, FsPath and names) for archive shares.
        /// </summary>
        private ModuleItemCarInfoEx moduleitem;
        public ModuleItemCarInfoEx ModuleItem
        {
            set
            {
                if (this.moduleitem != value)
                {
                    this.moduleitem = value;
                    RaisePropertyChanged("ModuleItem");
                }
            }
            get
            {
                return this.moduleitem;
            }
        }
        private string datavalue;
        /// <summary>
        /// Kept for the caller; the part filing in the cloud (OnSysFilePublic) takes no key from it.
        /// </summary>
        public string data
        {
            get
            {
                return this.datavalue;
            }
            set
            {
                if (this.datavalue != value)
                {
                    this.datavalue = value;
                    RaisePropertyChanged("data");
                }
            }
        }
        private string waitingword;
        /// <summary>
        /// Set to a duplicate-record message whenever a share call returns false.
        /// </summary>
        public string WaitingWord
        {
            get { return this.waitingword; }
            set
            {
                if (this.waitingword != value)
                {
                    this.waitingword = value;
                    RaisePropertyChanged("WaitingWord");
                }

            }
        }
        public string TitleContent
        {
            get { return this.titlecontent; }
            set
            {
                if (this.titlecontent != value)
                {
                    this.titlecontent = value;
                    RaisePropertyChanged("TitleContent");
                }

            }
        }
        private string remark;
        /// <summary>
        /// Reset to an empty string on every ViewLoaded and sent as the remark with each share
        /// call.
        /// </summary>
        public string ReMark
        {
            get { return this.remark; }
            set
            {
                if (this.remark != value)
                {
                    this.remark = value;
                    RaisePropertyChanged("ReMark");
                }

            }
        }
        private ObservableCollection<Node> _categorys;
        /// <summary>
        /// Unlike the properties above, this and the other Node selection setters raise a change
        /// notification on every assignment, even when the value is the same.
        /// </summary>
        public ObservableCollection<Node> Categorys
        {
            get { return this._categorys; }
            set { this._categorys = value; this.RaisePropertyChanged("Categorys"); }
        }
        private Node _categorySelected;
        public Node CategorySelected
        {
            get { return this._categorySelected; }
            set { this._categorySelected = value; this.RaisePropertyChanged("CategorySelected"); }
        }
        private ObservableCollection<Node> _brands;
        public ObservableCollection<Node> Brands
        {
            get { return this._brands; }
            set { this._brands = value; this.RaisePropertyChanged("Brands"); }
        }
        private Node _brandSelected;
        /// <summary>
        /// Its Id is the prefix of the class id a design is filed under in OnSysFilePublic;
        /// ViewLoaded may replace it with a placeholder Node built from the file or mode id.
        /// </summary>
        public Node BrandSelected
        {
            get { return this._brandSelected; }
            set
            {
                this._brandSelected = value;
                this.RaisePropertyChanged("BrandSelected");
            }
        }
        private ObservableCollection<Node> _years;
        public ObservableCollection<Node> Years
        {
            get { return this._years; }
            set { this._years = value; this.RaisePropertyChanged("Years"); }
        }
        private Node _yearSelected;
        public Node YearSelected
        {
            get { return this._yearSelected; }
            set { this._yearSelected = value; this.RaisePropertyChanged("YearSelected"); }
        }
        private ObservableCollection<Node> _models;
        public ObservableCollection<Node> Models
        {
            get { return this._models; }
            set { this._models = value; this.RaisePropertyChanged("Models"); }
        }
        public Node _modelSelected;
        public Node ModelSelected
        {
            get { return this._modelSelected; }
            set { this._modelSelected = value; this.RaisePropertyChanged("ModelSelected"); }
        }

        #region
        /// <summary>
        /// OnSysFilePublic binds this field directly as the dialog's part list; only ViewLoaded's
        /// single-archive path fills it.
        /// </summary>
        ObservableCollection<CarPartInfo> carpartinfolist;
        public ObservableCollection<CarPartInfo> CarPartInfoList
        {
            set
            {
                if (this.carpartinfolist != value)
                {
                    this.carpartinfolist = value;
                    RaisePropertyChanged("CarPartInfoList");
                }
            }
            get
            {
                return this.carpartinfolist;
            }

        }
        private CarPartInfo partselected;
        /// <summary>
        /// Its PartCode is sent only in the 搜索结果文件 branch, and a null value cancels that branch.
        /// </summary>
        public CarPartInfo PartSelected
        {
            get { return this.partselected; }
            set { this.partselected = value; this.RaisePropertyChanged("PartSelected"); }
        }
        #endregion
        private bool canrun;
        public bool CanRun
        {
            set
            {
                if (this.canrun != value)
                {
                    this.canrun = value;
                    RaisePropertyChanged("CanRun");
                }
            }
            get
            {
                return this.canrun;
            }


        }
        #region Command

        private ICommand closecmd; //关闭命令
        public ICommand CloseCmd
        {
            get { return this.closecmd ?? (this.closecmd = new RelayCommand(this.OnClose)); }
        }
        private void OnClose()
        {
            this.Close();
        }
        private ICommand savecmd;
        public ICommand SaveCmd
        {
            get { return this.savecmd ?? (this.savecmd = new RelayCommand(this.OnShareNew)); }
        }

        /// <summary>
        /// CheckInput runs first and already shows its own toast, so a false result just returns.
        /// Each branch queues its share on the thread pool and treats a false result as a
        /// duplicate: the progress is closed and editing comes back, so the user can retry.
        /// </summary>
        private void OnShareNew()
        {
            if (CheckInput())
            {
                // The wait shown here ends through Close on success, or through CloseProgress on
                // the failure paths.
                SKINManager.ShowProgressWait("正在提交...");
                this.CanEdit = false;
                // A car-file share sends the file id; the Brand and Year selections are only
                // validated by CheckInput.
                if (this.SourceType == (int)EnumCarDataSourceType.车型文件)
                {

                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback((obj) =>
                    {

                        // This call runs off the UI thread, and only its bool result decides the
                        // next step.
                        var flag = ShareFile(this.SourceId, this.ReMark);

                        if (flag)
                        {
                            // The toast and then Close are marshalled to the dispatcher thread.
                            DispatcherUiAction(() =>
                            {
                                SKINManager.ShowProgressToast("数据提交成功");
                            });
                            DispatcherUiAction(this.Close);
                        }
                        else
                        {
                            // All UI state is reset in one dispatcher call, so the message, the
                            // progress close and CanEdit change together.
                            DispatcherUiAction(() =>
                            {
                                this.WaitingWord = "发现重复记录";
                                SKINManager.ShowProgressToast("未发现新的数据");
                                SKINManager.CloseProgress();
                                this.CanEdit = true;
                            });
                        }
                    }));

                }
                else if (this.SourceType == (int)EnumCarDataSourceType.搜索结果文件)
                {
                    // An archive from search results needs a part. With none selected, the
                    // progress closes and editing returns without any message.
                    if (this.PartSelected == null)
                    {
                        SKINManager.CloseProgress();
                        this.CanEdit = true;
                        return;
                    }
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback((obj) =>
                    {
                        // SourceId + "" turns null into an empty string. An empty SourceNo falls
                        // back to SourceId, so SourceId "A12" with SourceNo "" sends "A12" in both
                        // places.
                        var flag = ShareArchive(
                    this.SourceType, this.SourceId + "", string.IsNullOrEmpty(this.SourceNo) ? this.SourceId + "" : this.SourceNo, this.PartSelected.code, this.ReMark);
                        if (flag)
                        {
                            DispatcherUiAction(() =>
                            {
                                SKINManager.ShowProgressToast("数据提交成功");
                            });
                            DispatcherUiAction(this.Close);
                        }
                        else
                        {
                            DispatcherUiAction(() =>
                            {
                                this.WaitingWord = "发现重复记录";
                                SKINManager.ShowProgressToast("未发现新的数据");
                                SKINManager.CloseProgress();
                                this.CanEdit = true;
                            });
                        }
                    }));
                }
                else
                {


                    // All other source types share the archive with part code 0 and pass SourceNo
                    // unchanged.
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback((obj) =>
                    {
                        var flag = ShareArchive(
                this.SourceType, this.SourceId, this.SourceNo, "0", this.ReMark);
                        if (flag)
                        {
                            DispatcherUiAction(() =>
                            {
                                SKINManager.ShowProgressToast("数据提交成功");
                            });
                            DispatcherUiAction(this.Close);
                        }
                        else
                        {
                            DispatcherUiAction(() =>
                            {
                                this.WaitingWord = "发现重复记录";
                                SKINManager.ShowProgressToast("未发现新的数据");
                                SKINManager.CloseProgress();
                                this.CanEdit = true;
                            });
                        }
                    }));
                }
            }
        }
        private ICommand sysfilepubliccmd;
        public ICommand SysFilePublicCmd
        {
            get { return this.sysfilepubliccmd ?? (this.sysfilepubliccmd = new RelayCommand(this.OnSysFilePublic)); }
        }

        /// <summary>
        /// Files the archive data under a part type picked in SysDataPublic. The queued work
        /// immediately goes back onto the dispatcher, so the modal dialog, the file copy and the
        /// cloud filing all run on the UI thread; an archive without its file is told and left. BrandSelected must be non-null before this is
        /// called.
        /// </summary>
        private void OnSysFilePublic()
        {
            SKINManager.ShowProgressWait("正在提交...");
            this.CanEdit = false;
            // Read on the calling thread; it becomes the prefix of the class id, in the form
            // o + "/" + id.
            var o = this.BrandSelected.Id;

            ThreadPool.QueueUserWorkItem((obj) =>
            {
                this.DispatcherUiAction(() =>
                {
                    // The dialog is created on the dispatcher because WPF windows must be built on
                    // the dispatcher thread.
                    SysDataPublic sp = new SysDataPublic();
                    sp.cbPart.ItemsSource = this.carpartinfolist;
                    // ShowDialog returns a nullable bool, so only an explicit false cancels; a
                    // null result continues with the filing.
                    if (sp.ShowDialog() == false)
                    {                       
                        SKINManager.CloseProgress();
                        this.CanEdit = true;
                        return;
                    }
                    var partname = sp.cbPart.Text;
                    // The part name's MD5 names the target folder under the client's CarSys folder
                    // and forms the second half of the class id; adding "" turns a null name into
                    // an empty string first.
                    var id = Core.Security.Cryptography.Hashing.MD5(partname + "");
                    var v = Common.Paths.JalnovoOSData + "/CarSys/" + id;
                    // The destination folder is created when missing so that the copy below has
                    // somewhere to write.
                    if (System.IO.Directory.Exists(v) == false)
                    {
                        System.IO.Directory.CreateDirectory(v);
                    }
                    var source = this.ModuleItem.Archives.FsPath + "/" + this.SourceId;
                    if (System.IO.File.Exists(source) == false)
                    {
                        SKINManager.ShowProgressToast("未发现新的数据");
                        SKINManager.CloseProgress();
                        this.CanEdit = true;
                        return;
                    }

                    // The copy is named after SourceId with a ".d" extension, and the overwrite
                    // flag replaces an earlier copy for the same part.
                    var destFileName = v + "/" + this.SourceId + ".d";
                    System.IO.File.Copy(source, destFileName, true);
                    // The copy is filed under the part in the cloud: the part's code, the class id
                    // (brand or mode id and the part's hash) and the pattern file as Base64.
                    var shared = UserVersionBll.Instance.UserVersionNewPublic(new UserVersionArchiveInput
                    {
                        categoryId = o + "/" + id,
                        partCode = sp.cbPart.SelectedValue + "",
                        SourceId = this.SourceId,
                        remark = this.ReMark,
                        data = Convert.ToBase64String(System.IO.File.ReadAllBytes(destFileName))
                    });
                    SKINManager.ShowProgressToast(shared != null ? "共享成功" : "未发现新的数据");
                    SKINManager.CloseProgress();
                    this.CanEdit = true;
                   
                });
            });
        }
        private ICommand ucareditcmd;
        public ICommand EvveNorEditCmd
        {
            get { return this.ucareditcmd ?? (this.ucareditcmd = new RelayCommand(this.OnEvveNorEdit)); }
        }

        private void OnEvveNorEdit()
        {
            this.Close();
        }
        private ICommand ucarnewsavecmd;
        public ICommand EvveNorNewSaveCmd
        {
            get { return this.ucarnewsavecmd ?? (this.ucarnewsavecmd = new RelayCommand(this.OnEvveNorNewSave)); }
        }

        /// <summary>
        /// Unlike OnShareNew, this always shares the file, whatever the source type (the
        /// BrandSelected and YearSelected choices are only validated).
        /// </summary>
        private void OnEvveNorNewSave()
        {
            if (CheckInput())
            {
                SKINManager.ShowProgressWait("正在提交...");
                this.CanEdit = false;

                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback((obj) =>
                {
                    var flag = ShareFile(this.SourceId, this.ReMark);

                    if (flag)
                    {
                        DispatcherUiAction(() =>
                        {
                            SKINManager.ShowProgressToast("数据提交成功");
                        });
                        DispatcherUiAction(this.Close);
                    }
                    else
                    {
                        DispatcherUiAction(() =>
                        {
                            this.WaitingWord = "发现重复记录";
                            SKINManager.ShowProgressToast("未发现新的数据");
                            SKINManager.CloseProgress();
                            this.CanEdit = true;
                        });
                    }
                }));
            }
        }
        #endregion
        /// <summary>
        /// Brand is checked before year, so only the first missing choice is reported.
        /// </summary>
        private bool CheckInput()
        {

            if (this.BrandSelected == null)
            {
                SKINManager.ShowProgressToast("请选择品牌", 2);
                return false;
            }
            if (this.YearSelected == null)
            {
                SKINManager.ShowProgressToast("请选择年份", 2);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The year is cleared even for a null sender. A non-null sender also clears the category
        /// and reloads the years sorted by Id descending as strings, so "2019", "2021", "2020"
        /// becomes "2021", "2020", "2019".
        /// </summary>
        public void OnBrandSelected(Node sender)
        {

            this.YearSelected = null;
            if (sender == null)
            {
                return;
            }
            this.CategorySelected = null;
            this.Years = new ObservableCollection<Node>(GetYearList(sender.Id).OrderByDescending(a => a.Id));

        }
        /// <summary>
        /// Same year reload as OnBrandSelected, but CategorySelected is kept.
        /// </summary>
        public void OnSerieSelected(Node sender)
        {
            this.YearSelected = null;
            if (sender == null)
            {
                return;
            }
            this.Years = new ObservableCollection<Node>(GetYearList(sender.Id).OrderByDescending(a => a.Id));
        }
        /// <summary>
        /// Only a non-null year clears the model selection.
        /// </summary>
        public void OnYearSelected(Node sender)
        {

            if (sender == null)
            {
                return;
            }
            this.ModelSelected = null;
        }
        public void OnModelSelected(Node sender)
        {

        }

        /// <summary>
        /// A brand or category change clears both year and model; other types leave the selections
        /// as they are.
        /// </summary>
        public void SelectClear(EnumCarDataType selectType)
        {
            if (selectType == EnumCarDataType.Brand || selectType == EnumCarDataType.Category)
            {
                this.YearSelected = null;
                this.ModelSelected = null;
            }

        }

        public void BindCarItemsByType(EnumCarDataType viewType)
        {


            if (viewType == EnumCarDataType.Category || viewType == EnumCarDataType.Brand)
            {
                var modelset =
                    GetCarModel(this.ModuleItem.Brands.SerieId,
                    string.IsNullOrEmpty(this.ModuleItem.Brands.YearBegin) ? 0 : Convert.ToDouble(this.ModuleItem.Brands.YearBegin)
                    );
                this.Models = new ObservableCollection<Node>(modelset);
            }
            else if (viewType == EnumCarDataType.Series)
            {
                var modelset = GetCarModel(this.BrandSelected.Id,
                     string.IsNullOrEmpty(this.YearSelected.Id) ? 0 : Convert.ToDouble(this.YearSelected.Id));
                this.Models = new ObservableCollection<Node>(modelset);
            }
        }

        /// <summary>
        /// A catalogue pattern file shared as a user version; false when the server refused it.
        /// </summary>
        private static bool ShareFile(string fileId, string remark)
        {
            return UserVersionBll.Instance.UserVersionSysPublic(new UserVersionArchiveInput { id = fileId, remark = remark, CarFileIds = new List<string> { fileId } }) != null;
        }

        /// <summary>
        /// A saved design (its id) shared as a user version with its source and part.
        /// </summary>
        private static bool ShareArchive(int sourceType, string archiveId, string sourceNo, string partCode, string remark)
        {
            return UserVersionBll.Instance.UserVersionArchive(new UserVersionArchiveInput { archiveId = archiveId, SourceType = sourceType, SourceId = archiveId, SourceNo = sourceNo, partCode = partCode, remark = remark }) != null;
        }

        /// <summary>
        /// The model years of a series, as the catalogue pickers have them.
        /// </summary>
        private static List<Node> GetYearList(string serieId)
        {
            return CarBll.Instance.CarFilterQuery(new CarQuery { View = EnumCarDataType.Year, SerieId = serieId }) ?? new List<Node>();
        }

        private static List<Node> GetCarModel(string serieId, double year)
        {
            return CarBll.Instance.CarFilterQuery(new CarQuery { View = EnumCarDataType.Model, SerieId = serieId, YearType = (int)year }) ?? new List<Node>();
        }

        protected override void PropertyChangedEx(string propertyName)
        {
            base.PropertyChangedEx(propertyName);

        }
        public override void ViewLoaded()
        {
            base.ViewLoaded();
            // The remark is cleared each time the view loads, so text from an earlier share is not
            // resent.
            this.ReMark = "";



            // In returns true when SourceType equals either 0 or the 车型文件 value.
            if (SourceType.In(0, (int)EnumCarDataSourceType.车型文件))
            {
                // Only a single selected file is handled; with zero or several, SourceId and
                // BrandSelected keep their earlier values.
                if (this.CarFileIds.Count == 1)
                {
                    var fileid = this.CarFileIds.FirstOrDefault();
                    var tem_fileId = fileid.Replace("\\", "/");
                    // For "B01\F77", the slash form "B01/F77" has its last '/' at index 3, giving
                    // Id "B01"; because the normalised string has the same length, the index also
                    // fits the original.
                    this.BrandSelected = new Node { Id = fileid.Substring(0, tem_fileId.LastIndexOf("/")) };
                    this.SourceId = tem_fileId.Split('/').Last();

                }
            }
            else
            {

                if (this.CarModeIds.Count == 1)
                {
                    var modeid = this.CarModeIds.FirstOrDefault();
                    this.SourceId = this.ArchiveId.Replace("\\", "/").Split('/').Last();
                    this.BrandSelected = new Node { Id = modeid, Name = this.ModuleItem.Archives.SerieName + "," + this.ModuleItem.Archives.ModelName };
                    // Only the parts in use are offered, and the first one is preselected when any
                    // remain.
                    this.CarPartInfoList = new ObservableCollection<CarPartInfo>((VehiclePictureBll.Instance.GetPartList(new Querying<dataInput>()) ?? new List<CarPartInfo>())
                        .Where(a => a.enable));

                    if (this.CarPartInfoList.Count > 0)
                    {
                        this.PartSelected = this.CarPartInfoList.FirstOrDefault();
                    }

                }
            }
#if FOREIGN // year refresh of another product's module item; the opener gives the years here
            this.ModuleItem.RefreshYear();
#endif
        }
    }
}
