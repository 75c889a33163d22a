/*
 * Serves as the shared base view model for the vehicle-data area, holding bindable state (selected
 * vehicle, module tabs and the selected tab, busy and submit flags, design views) and virtual
 * hooks that derived view models override. Selecting a module item runs SelectModuleItemChange
 * before the change is announced, and the close-canvas command forwards its tab parameter to
 * OnCloseCanvaCmd. Two static helpers fetch a data record from the server through a CarDataManager
 * built on Helper.GetHttp().
 */
using Business.Api;
using Business.Entity;
using CanvasView.Design;
using CanvasView.Recovery;
using Business.WBF;
using Business.WBF.Constant;
using Business.WBF.Manager.CarData;
using Business.WF.Constant;
using Business.WF.ErrorStatus;
using Business.WF.Manager;
using Core;
using Core.Model;
using Common.Model;
using Frame.Common.View;
using Frame.Common.ViewModels;
using Frame.Common.WebClient;
using GalaSoft.MvvmLight.Ioc;
using Lierda.WPFHelper;
using Lierda.WPFHelper.WPFControl;
using Common;
using Common.Entities.Car;
using Common.Manager;
using Common.UIFrame.Flow;
using Common.UIFrame.Manager;
using Common.UIFrame.Modules;
using Common.UIFrame.View;
using Common.UIFrame.Work;
using Common.Work;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using LangRD.Wf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Forms;
using Core.DataCache;
using Core.Resources;
using Frame.Common.Repository;
using Frame.Common.Service;
using Core.Service;
using Business.WBF.Entity.CarData.Data;
using Common.UIFrame.Tools;
using LangRD.Wf.Modules;
using Common.UIFrame.Manager.Tip;
using Frame.Act;
using CanvasView.Base;

namespace Frame.Area.CarData.ViewModels
{
    public class BaseDataViewModel : ViewModelCtrlDefault
    {
        /// <summary>
        /// Protected so derived view models can use it; this base class never reads it.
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

        List<DesignUserCtrl> _viewlist;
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

        void CreateModuleItems()
        {
           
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
                    closecanvacmd = new DelegateCommand<ModuleItemCarInfoEx>(OnCloseCanvaCmd);

                return closecanvacmd;
            }
        }
        public virtual void OnCloseCanvaCmd(ModuleItemCarInfoEx obj)
        {
           
        }

        /// <summary>
        /// The base version opens nothing and reports false.
        /// </summary>
        public virtual bool OpenRecoveryDraft(CanvasRecoveryDraft draft)
        {
            return false;
        }

        /// <summary>
        /// Always returns null in this class.
        /// </summary>
        static ModuleItemCarInfoEx CreateRecoveryModuleItem(CanvasRecoveryDraft draft, string recoveryModuleId)
        {
            return null;
        }

        /// <summary>
        /// Sends base64 through a Business.WF CarDataManager and copies only DataContent and FlowId
        /// from the returned entity into a new DataInfo; returns null when the response carries no
        /// content.
        /// </summary>
        public static DataInfo GetData(string base64)
        {
            ResponseMessage response = new ResponseMessage();
            IHttp http;

            //api
            http = Helper.GetHttp();

            Business.WF.Manager.CarDataManager carDataManager = new Business.WF.Manager.CarDataManager(http);
            bool result = carDataManager.GetDataInfo(base64, out response);

            if (response.Content == null)
                return null;

            Business.WF.Entity.CarData.DataInfo dataInfo = response.Content as Business.WF.Entity.CarData.DataInfo;
            DataInfo d = new DataInfo();
            d.DataContent = dataInfo.DataContent;
            d.FlowId = dataInfo.FlowId;

            return d;
        }

        /// <summary>
        /// Passes content to GetDataInfo2 and returns the response content itself; the as-cast
        /// yields null when the content is missing or is not a DataInfo.
        /// </summary>
        public static DataInfo GetData2(string content)
        {
            ResponseMessage response = new ResponseMessage();
            IHttp http;

            //api
            http = Helper.GetHttp();

            CarDataManager carDataManager = new CarDataManager(http);
            bool result = carDataManager.GetDataInfo2(content, out response);
            if (response.Content == null)
                return null;
            DataInfo dataInfo = response.Content as DataInfo;

            
            return dataInfo;
        }

        /// <summary>
        /// Also runs SelectModuleItemChange when a change to SelectModuleItem is reported through
        /// this override; other property names are ignored.
        /// </summary>
        protected override void PropertyChangedEx(string propertyName)
        {
            if (propertyName == "SelectModuleItem")
            {
                SelectModuleItemChange();
            }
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
