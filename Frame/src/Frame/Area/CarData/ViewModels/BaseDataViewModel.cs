/*
 * Serves as the shared base view model for the vehicle-data area, holding bindable state (selected
 * vehicle, module tabs and the selected tab, busy and submit flags, design views) and virtual
 * hooks that derived view models override. Selecting a module item runs SelectModuleItemChange
 * before the change is announced, and the close-canvas command forwards its tab parameter to
 * OnCloseCanvaCmd. The first tab is the area's list; ShowDesign opens downloaded patterns on a
 * design screen (DesignUserCtrl) in a tab of their own, GetData turns a downloaded pattern
 * into the DataInfo the design screen takes. A recovered draft opens in a design tab of its own, and
 * a tab closes only once its screen agrees (its close prompt may save the design).
 */
using Business.Entity.Car;
using Common.Model;
using Common.UIFrame.Flow;
using Common.UIFrame.View;
using GalaSoft.MvvmLight.CommandWpf;
using LanguageResource;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CanvasView.Design;
using CanvasView.Recovery;

namespace Frame.Area.CarData.ViewModels
{
    public class BaseDataViewModel : ViewModelCtrlDefault
    {
        /// <summary>
        /// The module name of a recovered draft's tab starts with it (then the draft id).
        /// </summary>
        protected const string RecoveryModulePrefix = "Recovery:";
        bool cansubmit;

        /// <summary>
        /// The setter raises change notification on every assignment, even when the value is
        /// unchanged; IsBusy and SelectCar behave the same way.
        /// </summary>
        public bool CanSubmit
        {
            get { return cansubmit; }
            set
            {
                cansubmit = value;
                OnPropertyChanged();
            }
        }
        public string newarchiveid;
        /// <summary>
        /// Unlike the other properties, this one raises no change notification, and its backing
        /// field is public, so writes to newarchiveid bypass the property entirely.
        /// </summary>
        public string NewArchiveId
        {
            get { return newarchiveid; }
            set { newarchiveid = value; }
        }

        List<DesignUserCtrl> _viewlist = new List<DesignUserCtrl>();
        /// <summary>
        /// Holds the design controls as a plain list with no notification, so replacing it or
        /// changing its contents does not refresh bindings.
        /// </summary>
        public List<DesignUserCtrl> ViewList
        {
            get { return this._viewlist; }
            set { _viewlist = value; }
        }

        /// <summary>
        /// The signature matches a PropertyChangedEventHandler, so derived classes can attach it to
        /// another object's PropertyChanged event; the base version does nothing.
        /// </summary>
        public virtual void Vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }
         
        Business.Entity.CarDataView selectCar;

        public Business.Entity.CarDataView SelectCar
        {
            get { return selectCar; }
            set
            {
                selectCar = value;

                OnPropertyChanged();
            }
        }

        bool isbusy;
        public bool IsBusy
        {
            get { return isbusy; }
            set
            {
                isbusy = value;
                OnPropertyChanged();
            }
        }



        ObservableCollection<ModuleItemCarInfoEx> _moduleitems;

        /// <summary>
        /// The first tab, selected at the start, shows the area's list.
        /// </summary>
        void CreateModuleItems()
        {
            _moduleitems.Add(new ModuleItemCarInfoEx { Title = LanguageHelper.GetString("_DataList") });
            _selectmoduleitem = _moduleitems[0];
        }

        /// <summary>
        /// The getter creates the collection on first read and then calls CreateModuleItems, so
        /// reading never returns null unless null is assigned. The setter replaces the whole
        /// collection and notifies.
        /// </summary>
        public ObservableCollection<ModuleItemCarInfoEx> ModuleItems
        {
            get
            {
                if (_moduleitems == null)
                {
                    _moduleitems = new ObservableCollection<ModuleItemCarInfoEx>();
                    CreateModuleItems();
                }
                return _moduleitems;
            }

            set
            {
                _moduleitems = value;
                OnPropertyChanged();
            }
        }

        ModuleItemCarInfoEx _selectmoduleitem;
        /// <summary>
        /// SelectModuleItemChange runs before OnPropertyChanged, so derived classes update their
        /// state before bound listeners hear about the new selection.
        /// </summary>
        public ModuleItemCarInfoEx SelectModuleItem
        {
            get { return _selectmoduleitem; }
            set
            {
                _selectmoduleitem = value;

                SelectModuleItemChange();
                // Only the design screen of the selected tab works (captures its drafts).
                foreach (DesignUserCtrl design in ViewList)
                    design.IsWork = design.ModuleItem == value;

                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Private property that notifies on set; by contrast, NowView below is an auto-property
        /// with no notification.
        /// </summary>
        object ViewInfo
        {
            get
            {
                return  viewinfo;
            }
            set
            {
                viewinfo = value;
                OnPropertyChanged();
            }
        }
        public object NowView
        {
            get; set; 
        }
        object viewinfo;

        public virtual void BindCarData()
        {
        }

        ICommand closecanvacmd;
        public ICommand CloseCanvaCmd
        {
            // The command is created on first read and cached, so every binding gets the same
            // instance; the tab passed as the command parameter goes to the virtual
            // OnCloseCanvaCmd.
            get
            {
                if (closecanvacmd == null)
                    closecanvacmd = new RelayCommand<ModuleItemCarInfoEx>(OnCloseCanvaCmd);

                return closecanvacmd;
            }
        }
        /// <summary>
        /// Closes a pattern tab and goes back to the list when it was selected; the list tab stays.
        /// </summary>
        public virtual void OnCloseCanvaCmd(ModuleItemCarInfoEx obj)
        {
            if (obj == null || obj == ModuleItems.FirstOrDefault())
                return;
            if (obj.View is DesignUserCtrl design && !design.ConfirmCloseWithRecovery())
                return;
            if (SelectModuleItem == obj)
                SelectModuleItem = ModuleItems.FirstOrDefault();
            if (ActivedModuleItem == obj)
                ActivedModuleItem = null;
            ViewList.Remove(obj.View as DesignUserCtrl);
            ModuleItems.Remove(obj);
        }

        /// <summary>
        /// Opens the patterns in the tab given (added to the tabs when new), which becomes the
        /// active and selected tab.
        /// </summary>
        public virtual void ShowDesign(List<DataInfo> datas, ModuleItemCarInfoEx module)
        {
            ActivedModuleItem = module;
            module.Datas = datas;
            module.AddTime = DateTime.Now;
            module.FileName = module.FileName ?? module.Title;
            if (!ModuleItems.Contains(module))
                ModuleItems.Add(module);
            var design = module.View as DesignUserCtrl;
            if (design == null)
            {
                module.View = design = new DesignUserCtrl { ModuleItem = module };
                ViewList.Add(design);
            }
            design.ShowViewByDatas(datas);
            SelectModuleItem = module;
        }

        /// <summary>
        /// Opens downloaded pattern files in a new tab with the title given (record: the row they
        /// came from); reports on the tip line when nothing came (the download was refused or
        /// failed).
        /// </summary>
        protected void Open(List<CarDataInfo> files, string title, object record = null)
        {
            var datas = new List<DataInfo>();
            foreach (var file in files ?? new List<CarDataInfo>())
            {
                DataInfo data = GetData(file.data);
                if (data == null)
                    continue;
                data.FlowId = file.id;
                datas.Add(data);
            }
            if (datas.Count == 0)
            {
                TopTip.ShowTips("_OpenFailed");
                return;
            }
            ShowDesign(datas, new ModuleItemCarInfoEx { Title = title, Record = record, Brands = CarSource(record) });
        }

        /// <summary>
        /// The car of a pattern's row (a catalogue car, a saved design, a print record), as a tab
        /// keeps it; none for another row.
        /// </summary>
        public static CarSourceInfo CarSource(object record)
        {
            switch (record)
            {
                case Business.Entity.CarDataView car: return new CarSourceInfo { BrandName = car.BrandName, SerieId = car.SerieId, SerieName = car.SerieName, YearBegin = car.yearType.ToString(), ModelName = car.modeName };
                case Business.Entity.UserDataView data: return new CarSourceInfo { BrandName = data.brandName, SerieId = data.serieId, SerieName = data.serieName, YearBegin = data.yearType.ToString(), ModelName = data.modeName };
                case Business.Entity.print.Data.PrintLogView print: return new CarSourceInfo { BrandName = print.brandName, SerieId = print.serieId, SerieName = print.serieName, YearBegin = print.yearType.ToString(), ModelName = print.modeName };
                default: return new CarSourceInfo();
            }
        }

        /// <summary>
        /// The row image of a list: the picture at the address given, none without one.
        /// </summary>
        protected static BitmapImage LoadThumbnail(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? new BitmapImage(uri) : null;
        }

        /// <summary>
        /// Opens a recovered draft in a design tab (the tab it is open in already, else a new one)
        /// and restores it there; false for a draft without pattern.
        /// </summary>
        public virtual bool OpenRecoveryDraft(CanvasRecoveryDraft draft)
        {
            var data = draft == null ? null : GetData2(draft.CanvasData);
            if (data == null)
                return false;
            var module = ModuleItems.FirstOrDefault(m => m.ModuleName == RecoveryModulePrefix + draft.DraftId)
                ?? CreateRecoveryModuleItem(draft, RecoveryModulePrefix + draft.DraftId);
            ShowDesign(new List<DataInfo> { data }, module);
            ((DesignUserCtrl)module.View).RestoreRecoveryDraft(draft);
            return true;
        }

        /// <summary>
        /// The tab of a recovered draft: its title, and the module name it is found by again.
        /// </summary>
        static ModuleItemCarInfoEx CreateRecoveryModuleItem(CanvasRecoveryDraft draft, string recoveryModuleId)
        {
            return new ModuleItemCarInfoEx { ModuleName = recoveryModuleId, Title = string.IsNullOrEmpty(draft.Title) ? draft.DraftId : draft.Title };
        }

        /// <summary>
        /// A downloaded pattern (its text in base64) as the design screen takes it; null when the
        /// download carries no content.
        /// </summary>
        public static DataInfo GetData(string base64)
        {
            if (string.IsNullOrEmpty(base64))
                return null;
            return GetData2(Encoding.UTF8.GetString(Convert.FromBase64String(base64)));
        }

        /// <summary>
        /// A pattern given as its text; null when there is none.
        /// </summary>
        public static DataInfo GetData2(string content)
        {
            if (string.IsNullOrEmpty(content))
                return null;
            DataInfo dataInfo = new DataInfo { DataContent = content };

            return dataInfo;
        }

        public virtual void SelectModuleItemChange()
        {
            
        }
        /// <summary>
        /// Virtual hook with no base behavior; derived classes supply it.
        /// </summary>
        public virtual void GreateNewSource()
        {

        }
    }
}
