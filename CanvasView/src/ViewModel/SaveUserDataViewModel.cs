/*
 * Backs the dialog that saves user data about vehicles. Bound properties collect the source ids,
 * vehicle number, name, remark, quantity and share flag, and two commands turn them into one
 * record. Both the add and the edit commands first require a non-empty FileName. They then branch
 * on the view type (0 characteristic line, 1 sketch scheme, 2 sketch, 3 user data) to build a
 * UserSketchXml or UserCharactorLineXml, pass it to CreateSketchData or AddUserDataFlow, and close
 * the dialog. The caller must set the view type and source properties before a command runs,
 * because the handlers read them only at that moment.
 */
using Common;
using Common.UIFrame.Flow;
using Common.UIFrame.View;
using DataProcess.Model.Json;
using DataProcess.Model.Json.User;
using GalaSoft.MvvmLight.Command;
using Business.Bll;
using Business.Entity;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace CanvasView.ViewModel
{
    /// <summary>添加、编辑用户数据</summary>
    public class SaveUserDataViewModel : ViewModelDefault
    {
        /// <summary> 编辑用户数据权属 </summary>
        private bool isOwner;

        /// <summary>弹窗类型 0-保存特征线数据 1-保存自动草图数据 2-清除自动草图数据 3-编辑用户数据</summary>
        private int viewtype;

        /// <summary>特征线数据-特征线Id 自动草图数据 - 草图Id</summary>
        private string sourceId;

        /// <summary>特征线数据-方案（比如特征线）Id 自动草图数据 - 自动草图方案Id</summary>
        private string sourceNo;

        /// <summary>特征线数据-0 车型级别，1 车辆(车型级别继续继承特征线；车辆级别新增一条特征线，与原来的合并) 自动草图 - 0:基本信息 1:座椅靠背 2:人体坐姿 </summary>
        private int sourceType;

        /// <summary>所选数据对应的车辆IDs</summary>
        private List<string> carfileids;

        /// <summary>所选数据对应的车系ID</summary>
        private List<string> carmodeids;

        /// <summary>所选数据对应的车型Ids</summary>
        string no = "";

        /// <summary>所选数据对应的车辆Ids</summary>
        private string userDataId;

        /// <summary> 拥有权限可编辑 </summary>
        private bool canrun;

        /// <summary>
        /// When set, this switches both commands to the sketch constructors that take the vehicle's
        /// module info. Its null check drives the sketch branches and the owner branch of case 3.
        /// </summary>
        private ModuleItemCarInfoEx moduleItem;

        /// <summary>  自动草图数据-历史版本编号  </summary>
        private string data;

        private string filename;

        /// <summary>自动草图数据-方案数据</summary>
        private string settingData;

        /// <summary>保存人体面积</summary>
        private double area;

        private string remark;
        private string userquantity;

        /// <summary>自动草图数据 指定数据是否支持共享</summary>
        private bool isshare;

        /// <summary>
        /// Writes the view type straight into the field, so no change notification is raised for
        /// the initial value. Both id lists start empty, so callers can add to CarFileIds and
        /// CarModeIds without a null check.
        /// </summary>
        public SaveUserDataViewModel(int viewtype)
        {
            this.viewtype = viewtype;

            this.carmodeids = new List<string>();
            this.carfileids = new List<string>();
        }
        #region bindding property
        /// <summary>
        /// Auto-property with no change notification: a binding reads it once and does not see
        /// later changes.
        /// </summary>
        public bool OverUserLimit { get; set; }

        /// <summary>弹窗类型 0-保存特征线数据 1-保存自动草图数据 2-清除自动草图数据 3-编辑用户数据</summary>
        public int ViewType
        {
            get
            {
                return viewtype;
            }

            set
            {
                viewtype = value;
                this.RaisePropertyChanged(() => this.ViewType);
            }
        }

        /// <summary>特征线数据-特征线Id 自动草图数据 - 草图Id</summary>
        public string SourceId
        {
            get
            {
                return sourceId;
            }

            set
            {
                sourceId = value;
                RaisePropertyChanged(() => this.SourceId);
            }
        }

        /// <summary>特征线数据-方案（比如特征线）Id 自动草图数据 - 自动草图方案Id</summary>
        public string SourceNo
        {
            get
            {
                return sourceNo;
            }

            set
            {
                sourceNo = value;
                RaisePropertyChanged(() => this.SourceNo);
            }
        }

        /// <summary>特征线数据-0 车型级别，1 车辆(车型级别继续继承特征线；车辆级别新增一条特征线，与原来的合并) 自动草图 - 0:基本信息 1:座椅靠背 2:人体坐姿 </summary>
        public int SourceType
        {
            get
            {
                return sourceType;
            }

            set
            {
                sourceType = value;
                RaisePropertyChanged(() => SourceType);
            }
        }

        /// <summary>所选数据对应的车辆IDs</summary>
        public List<string> CarFileIds
        {
            get
            {
                return carfileids;
            }

            // Replacing the list raises no PropertyChanged, unlike most setters here, so the view
            // only sees a new list if it reads the property again.
            set
            {
                carfileids = value;
            }
        }

        /// <summary>所选数据对应的车系ID</summary>
        public List<string> CarModeIds
        {
            get
            {
                return carmodeids;
            }

            // Like CarFileIds, replacing this list raises no notification.
            set
            {
                carmodeids = value;
            }
        }

        /// <summary>所选数据对应的车辆编号</summary>
        public string No
        {
            get
            {
                return no;
            }

            set
            {
                no = value;
                RaisePropertyChanged(() => this.No);
            }
        }

        /// <summary> 编辑用户数据的 编号 </summary>
        public string UserDataId
        {
            get
            {
                return userDataId;
            }

            set
            {
                userDataId = value;
                RaisePropertyChanged(() => UserDataId);
            }
        }

        /// <summary> 编辑用户数据的权属， true 可以编辑/删除 </summary>
        public bool CanRun
        {
            get
            {
                return canrun;
            }

            set
            {
                canrun = value;
                RaisePropertyChanged(() => CanRun);
            }
        }

        /// <summary>自动草图数据-ModuleItemCarInfoEx/// 指定车辆的通用特性值</summary>
        public ModuleItemCarInfoEx ModuleItem
        {
            get
            {
                return moduleItem;
            }

            set
            {
                moduleItem = value;
                RaisePropertyChanged(() => ModuleItem);
            }
        }

        /// <summary> 自动草图数据-历史版本编号  </summary>
        public string Data
        {
            get
            {
                return data;
            }

            set
            {
                data = value;
                RaisePropertyChanged(() => this.Data);
            }
        }

        /// <summary>自动草图数据-文件描述文本</summary>
        public string FileName
        {
            get
            {
                return filename;
            }

            set
            {
                filename = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        /// <summary>
        /// Scheme settings text, passed unchanged to every UserSketchXml constructor that takes a
        /// settings argument.
        /// </summary>
        public string setting
        {
            get
            {
                return settingData;
            }
            set
            {
                settingData = value;
                RaisePropertyChanged(() => setting);
            }
        }

        /// <summary>
        /// Body area saved with sketch records; as a double it is 0 when never set.
        /// </summary>
        public double Area
        {
            get
            {
                return area;
            }
            set
            {
                area = value;
                RaisePropertyChanged(() => Area);
            }
        }

        /// <summary>自动草图数据-文件描述文本</summary>
        public string ReMark
        {
            get
            {
                return remark;
            }

            set
            {
                remark = value;
                RaisePropertyChanged(() => ReMark);
            }
        }

        /// <summary>
        /// Kept as text and passed to every record constructor unparsed, so no numeric check
        /// happens here.
        /// </summary>
        public string UserQuantity
        {
            get => userquantity;
            set
            {
                userquantity = value;
                RaisePropertyChanged(() => UserQuantity);
            }
        }

        /// <summary>自动草图数据 指定数据是否支持共享</summary>
        public bool IsShare
        {
            get
            {
                return isshare;
            }

            set
            {
                isshare = value;
                RaisePropertyChanged(() => this.IsShare);
            }
        }

        private ICommand adduserdatacmd;
        /// <summary> 执行添加用户数据 </summary>
        public ICommand AddUserDataCmd
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance. With no CanExecute delegate, the RelayCommand is always enabled.
                if (this.adduserdatacmd == null)
                {
                    this.adduserdatacmd = new RelayCommand(() => OnAddUserData());
                }
                return this.adduserdatacmd;
            }
        }

        private ICommand editcmd;
        /// <summary> 编辑用户数据 </summary>
        public ICommand EditCmd
        {
            get
            {
                if (this.editcmd == null)
                {
                    this.editcmd = new RelayCommand(() => OnEditData());
                }
                return this.editcmd;
            }
        }

        private ICommand closecmd;
        /// <summary> 关闭窗口 </summary>
        public ICommand CloseCmd
        {
            get
            {
                if (this.closecmd == null)
                {
                    this.closecmd = new RelayCommand(() => OnClose());
                }
                return this.closecmd;
            }
        }
        #endregion bindding property
        #region cmd
        /// <summary> 关闭窗口 </summary>
        private void OnClose()
        {
            // Close comes from ViewModelDefault. Both command handlers end here after a case has
            // been handled.
            this.Close(true);
        }

        /// <summary> 执行添加修改自定义草图方案 </summary>
        private void OnEditData()
        {
            // The name is the only input checked. Null or empty stops the whole save and shows the
            // warning below, while every other property may be unset.
            if (!string.IsNullOrEmpty(FileName))
            {
                UserXml uxml = null;
                // Switches on the field, which holds the same value as ViewType. A value outside 0
                // to 3 matches no case, so nothing is saved and the dialog just closes.
                switch (viewtype)
                {
                    /// 编辑特征线 
                    case 0:
                        // uxml is still null here, so AddUserDataProcess receives null and no
                        // record for this case is built in this method.
                        this.AddUserDataProcess(uxml);
                        RemoveSceneItemData();
                        break;

                    /// 编辑自动草图方案
                    case 1:
                        // With a ModuleItem, the edit record carries only the ids, the vehicle
                        // number No and UserDataId. Without one, the full record with name,
                        // settings, area, remark, quantity and share flag is built.
                        if (ModuleItem != null)
                        {
                            uxml = new UserSketchXml(SourceNo, SourceId, No, UserDataId, SourceType);
                        }
                        else
                        {
                            uxml = new UserSketchXml(SourceNo, SourceId, userDataId, FileName, setting, SourceType, Area, ReMark, UserQuantity, IsShare);
                        }

                        // Case 1 passes 0 and case 2 passes 1 to CreateSketchData. In both, the
                        // scene item data is removed after the record is handed over.
                        this.CreateSketchData(0, uxml);
                        this.RemoveSceneItemData();
                        break;

                    //// 编辑草图
                    case 2:
                        uxml = new UserSketchXml(SourceNo, SourceId, userDataId, FileName, setting, SourceType, Area, ReMark, UserQuantity, IsShare);
                        this.CreateSketchData(1, uxml);
                        this.RemoveSceneItemData();
                        break;

                    /// 编辑用户数据
                    case 3:
                        // For owners, SourceType 0 builds the line with its UserDataId. Otherwise
                        // a record is built only when ModuleItem is null, using the constructor
                        // with or without UserDataId. Example: an owner with SourceType 1 and
                        // ModuleItem set leaves uxml null.
                        if (this.isOwner)
                        {
                            if (SourceType == 0)
                            {
                                uxml = new UserCharactorLineXml(SourceNo, SourceId, No, Data, FileName, UserDataId, SourceType, ReMark, UserQuantity, IsShare);
                            }
                            else if (ModuleItem == null)
                            {
                                if (UserDataId == null)
                                {
                                    uxml = new UserCharactorLineXml(SourceNo, SourceId, No, Data, FileName, SourceType, ReMark, UserQuantity, IsShare);
                                }
                                else
                                {
                                    uxml = new UserCharactorLineXml(SourceNo, SourceId, No, Data, FileName, UserDataId, SourceType, ReMark, UserQuantity, IsShare);
                                }
                            }
                           
                        }
                        else
                        {
                            // Non-owners get a sketch record built from ModuleItem. Unlike the add
                            // path, IsShare is not passed here.
                            uxml = new UserSketchXml(SourceNo, SourceId, Data, ModuleItem, FileName, SourceType, setting, Area, ReMark, UserQuantity);
                        }

                        if (uxml == null)
                        {
                            // Returning skips OnClose, so the dialog stays open and nothing is
                            // handed to AddUserDataFlow.
                            return;
                        }

                        // This passes false while OnAddUserData passes true; that flag is the only
                        // difference between the two AddUserDataFlow calls.
                        this.AddUserDataFlow(uxml, false);
                        break;
                }

                this.OnClose();
            }
            else
            {
                // The warning text comes from a resource key, and the dialog stays open so a name
                // can be entered.
                MessageService.Show(LangRD.R_CanvasView("SaveUserDataViewModel_OnEditData_Shh"));
            }
        }

        /// <summary>
        /// Follows OnEditData case by case, but switches on ViewType and uses the add constructors.
        /// In the sketch cases it passes Data, ModuleItem or UserXml.unknown instead of UserDataId.
        /// </summary>
        private void OnAddUserData()
        {
            if (!string.IsNullOrEmpty(this.FileName))
            {
                UserXml uxml = null;
                switch (ViewType)
                {
                    /// 添加特征线 
                    case 0:
                        this.AddUserDataProcess(uxml);
                        RemoveSceneItemData();
                        break;

                    // 添加自动草图方案
                    case 1:
                        // With a ModuleItem, the record carries the vehicle's module info and
                        // Data. Without one, UserXml.unknown fills the first argument.
                        if (ModuleItem != null)
                        {
                            uxml = new UserSketchXml(SourceNo, SourceId, Data, ModuleItem, FileName, SourceType, setting, Area, ReMark, UserQuantity, IsShare);
                        }
                        else
                        {
                            // 上一版草图方案没坐垫，这边赋值unknown
                            uxml = new UserSketchXml(UserXml.unknown, SourceNo, SourceId, Data, FileName, setting, SourceType, Area, ReMark, UserQuantity, IsShare);
                        }

                        this.CreateSketchData(0, uxml);
                        this.RemoveSceneItemData();
                        break;

                    // 添加草图
                    case 2:
                        // Sketches always pass the field moduleItem, even when it is null, with
                        // UserXml.unknown in the next argument and no UserDataId.
                        uxml = new UserSketchXml(SourceNo, SourceId, moduleItem, UserXml.unknown, FileName, setting, SourceType, Area, ReMark, UserQuantity, IsShare);
                        CreateSketchData(1, uxml);
                        this.RemoveSceneItemData();
                        break;

                    /// 添加用户数据
                    case 3:
                        // Same owner logic as in editing, except that SourceType 0 passes No and
                        // Data instead of UserDataId.
                        if (this.isOwner)
                        {
                            if (SourceType == 0)
                            {
                                uxml = new UserCharactorLineXml(SourceNo, SourceId, No, Data, FileName, SourceType, ReMark, UserQuantity, IsShare);
                            }
                            else if (ModuleItem == null)
                            {
                                // With a UserDataId, the record is tied to that existing id;
                                // without one, the shorter constructor is used.
                                if (UserDataId == null)
                                {
                                    uxml = new UserCharactorLineXml(SourceNo, SourceId, No, Data, FileName, SourceType, ReMark, UserQuantity, IsShare);
                                }
                                else
                                {
                                    uxml = new UserCharactorLineXml(SourceNo, SourceId, No, Data, FileName, UserDataId, SourceType, ReMark, UserQuantity, IsShare);
                                }
                            }
                        }
                        else
                        {
                            uxml = new UserSketchXml(SourceNo, SourceId, Data, ModuleItem, FileName, SourceType, setting, Area, ReMark, UserQuantity, IsShare);
                        }

                        // Same early return as in editing: when no record was built, the dialog
                        // stays open.
                        if (uxml == null)
                        {
                            return;
                        }

                        this.AddUserDataFlow(uxml, true);
                        break;
                }

                // Reached after every matched case and after an unmatched view type alike.
                this.OnClose();
            }
            else
            {
                // Uses a different resource key from the edit warning, with the same effect of
                // keeping the dialog open.
                MessageService.Show(LangRD.R_CanvasView("SaveUserDataViewModel_OnAddUserData_syh"));
            }
        }
        #endregion cmd

        #region save
        /// <summary>
        /// The saved design the server gave back for the last add or modify; null before, or when
        /// it failed.
        /// </summary>
        public ArchiveEntity SavedData { get; private set; }

        /// <summary>
        /// Saves the record through UserDataBll: add makes a new design, modify changes the design
        /// UserDataId (unless the record carries its own id). A refusal is told to the user.
        /// </summary>
        private void AddUserDataFlow(UserXml uxml, bool add)
        {
            if (!add && string.IsNullOrEmpty(uxml.id))
                uxml.id = this.UserDataId;
            this.SavedData = add ? UserDataBll.Instance.UserDataAdd(uxml) : UserDataBll.Instance.UserDataModify(uxml);
            if (this.SavedData == null)
                MessageService.Show(LangRD.R_CanvasView("SaveUserData_Failed"));
        }

        /// <summary>
        /// A sketch (kind 1) or sketch scheme (kind 0): added when it has no id yet, else modified.
        /// </summary>
        private void CreateSketchData(int kind, UserXml uxml)
        {
            this.AddUserDataFlow(uxml, string.IsNullOrEmpty(uxml.id));
        }

        /// <summary>
        /// A characteristic line: added when there is one.
        /// </summary>
        private void AddUserDataProcess(UserXml uxml)
        {
            if (uxml != null)
                this.AddUserDataFlow(uxml, true);
        }

        /// <summary>
        /// The sketch data was handed over: the dialog keeps no copy.
        /// </summary>
        private void RemoveSceneItemData()
        {
            this.Data = null;
        }
        #endregion save
    }
}
