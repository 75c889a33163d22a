/*
 * Holds the language and print option chosen in the settings window and saves them through
 * ISettingService. Current values come from UserSetting.Instance.ConfigureOutput at construction,
 * on ViewLoaded and on reset, while the default command picks OPTION_CN and print key 1. GetSource
 * rebuilds the print option list on every read of InchSource, and that list depends on the
 * selected Language, so Language is always assigned before Inch. Saving validates both choices,
 * then runs the change on a background task and reports only failures.
 */
#region Using Directives

using Business;
using Business.Entity;
using Business.Setting;

using Common.Model;
using Common.Services.I;
using Frame.Area.Setting.View;

using GalaSoft.MvvmLight.Command;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common.UIFrame.View;

#endregion Using Directives

namespace Frame.Area.Setting.ViewModels
{
    public class IndexViewModel : ViewModelDefault
    {
        public IndexViewModel()
        {
            this.LoadConfigure();
        }

        #region Property

        private string _titleContent;
        /// <summary>
        /// 标题内容
        /// </summary>
        public string TitleContent
        {
            get { return _titleContent; }
            set
            {
                _titleContent = value;
                RaisePropertyChanged(() => TitleContent);
            }
        }

        /// <summary>
        /// Backing list returned by GetSource; it keeps the last built options when no area or
        /// print matches the selected language.
        /// </summary>
        private List<KeyValuePair<int, string>> _inchSource = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// 打印选项
        /// </summary>
        public List<KeyValuePair<int, string>> InchSource => GetSource();
        /// <summary>
        /// 语言集合
        /// </summary>
        public IList<KeyValuePair<string, string>> LanguageSource
        {
            get
            {
                // Returns null while SettingOutput is null.
                return this.SettingOutput == null ? null : this.SettingOutput.Areas;
            }
        }
        private KeyValuePair<int, string> _inch;
        /// <summary>
        /// 打印选项当前值
        /// </summary>
        public KeyValuePair<int, string> Inch
        {
            get { return _inch; }
            set { _inch = value; RaisePropertyChanged(() => Inch); }
        }

        private KeyValuePair<string, string> _language;
        /// <summary>
        /// 语言当前值
        /// </summary>
        public KeyValuePair<string, string> Language
        {
            get { return _language; }
            set { _language = value; RaisePropertyChanged(() => Language); }
        }

        private string _languageLabel;
        /// <summary>
        /// 语言标签
        /// </summary>
        public string LanguageLabel
        {
            get
            {
                // Looked up once through lierda.GetString and cached, so later reads keep the
                // first text.
                if (_languageLabel == null)
                { _languageLabel = lierda.GetString("Language"); }
                return _languageLabel;
            }
        }
        #endregion

        /// <summary>
        /// 视图加载
        /// </summary>
        public override void ViewLoaded()
        {
            // Reloads the saved values each time the view loads, discarding unsaved selections.
            this.LoadConfigure();
        }

        #region Command

        private ICommand _defaultCmd;
        /// <summary>
        /// 默认按钮定义
        /// </summary>
        public ICommand DefaultCmd
        {
            get
            {
                return _defaultCmd ?? (_defaultCmd = new RelayCommand(OnDefaultCmd));
            }
        }

        /// <summary>
        /// 默认事件
        /// </summary>
        private void OnDefaultCmd()
        {
            this.LoadDefault();
        }

        private ICommand _resetCmd;
        /// <summary>
        /// 重置按钮定义
        /// </summary>
        public ICommand ResetCmd
        {
            get
            {
                return _resetCmd ?? (_resetCmd = new RelayCommand(OnResetCmd));
            }
        }

        private void OnResetCmd()
        {
            // Reset drops the current selections and rereads the saved configuration, unlike the
            // default command.
            this.LoadConfigure();
        }

        private ICommand _saveCmd;
        /// <summary>
        /// 保存按钮定义
        /// </summary>
        public ICommand SaveCmd
        {
            get
            {
                return _saveCmd ?? (_saveCmd = new RelayCommand(OnSaveCmd));
            }
        }

        private void OnSaveCmd()
        {
            // Base validation runs first; the checks below then throw InfoCheckFailException
            // carrying the offending value and a localized message.
            this.FormValidCheck(false);

            // Keys of 0 or below are rejected, including an Inch never assigned, since a default
            // KeyValuePair has Key 0; likewise an unassigned Language has a null Key.
            if (this.Inch.Key <= 0)
            { throw new InfoCheckFailException(this.Inch, lierda.GetString("PrintInVal")); }

            if (this.Language.Key == null)
            { throw new InfoCheckFailException(this.Language, lierda.GetString("LangInVal")); }

            SettingInput input = new SettingInput();
            input.CountryCode = this.Language.Key;
            input.TranInch = this.Inch.Key;

            // Runs the setting change off the calling thread, so the command returns before the
            // save finishes.
            var task = System.Threading.Tasks.Task.Run(() => this.GetIService<ISettingService>().RunChangeSetting(input));
            task.ContinueWith(t =>
            {
                // The continuation shows an error box when the service call threw, a warning with
                // the result text and exception message when it returned a non-success status, and
                // nothing on success.
                if (t.IsFaulted)
                {
                    SystemHelper.Current.ShowMessageBox(t.Exception.GetExMessage(), "保存设置异常", MessageType.Error, new[] { MessageResult.OK });
                }
                else
                {
                    var saveRlt = t.Result;
                    if (saveRlt.Status != BaseResultStatusEnum.Success)
                    {
                        SystemHelper.Current.ShowMessageBox(saveRlt.Text + saveRlt.Ex.Message, lierda.GetString("Warning"), MessageType.Warning, new MessageResult[] { MessageResult.OK });

                    }
                }
            });

        }

        private ICommand _closeCmd;
        /// <summary>
        /// 关闭按钮定义
        /// </summary>
        public ICommand CloseCmd
        {
            get
            {
                return _closeCmd ?? (_closeCmd = new RelayCommand(OnCloseCmd));
            }
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        private void OnCloseCmd()
        {
            // Close returns to the current module if there is one, otherwise to the module home
            // selection.
            if (this.CurModuleItem != null)
            {
                this.UiController.ShowModule(this.CurModuleItem);
            }
            else
            {
                this.UiController.ShowModuleHomeSelect();
            }
        }

        #endregion

        #region Function

        /// <summary>
        /// 加载设置信息
        /// </summary>
        private void LoadConfigure()
        {
            Business.ConfigureOutput configure = Business.UserSetting.Instance.ConfigureOutput;

            // Language is set first because InchSource filters print options by the selected
            // language key; for example, once CountryCode matches an area, Inch is searched by
            // TranInch among that area's print methods.
            this.Language = this.LanguageSource.Where(it => it.Key == configure.CountryCode).FirstOrDefaultEx();
            this.Inch = this.InchSource.Where(it => it.Key == configure.TranInch).FirstOrDefaultEx();
        }
        /// <summary>
        /// 加载默认设置
        /// </summary>
        private void LoadDefault()
        {

            //操作默认值
            this.Language = this.LanguageSource.Where(it => it.Key == CheckMachineHelper.Setting.CMSetting.Instance.OPTION_CN).FirstOrDefaultEx();
            // Same order as LoadConfigure: language OPTION_CN first, then the print option whose
            // key is 1 within that language's list.
            this.Inch = this.InchSource.Where(it => it.Key == 1).FirstOrDefaultEx();
        }
        /// <summary>
        /// 获取打印选项集合
        /// </summary>
        /// <returns></returns>
        private List<KeyValuePair<int, string>> GetSource()
        {
            // Every read of InchSource calls the setting service again here, so each binding
            // refresh fetches the settings anew.
            SettingOutput tenantSetting = this.GetIService<Common.Services.I.ISettingService>().Get().Data;

            lierda.UIService.DB.Setting.Area area = tenantSetting.Areas.Where(it => it.Key == Language.Key).FirstOrDefaultEx();
            if (area == null)
                return this._inchSource;

            // Only prints with TemplateType 2 supply the options; a missing area or print leaves
            // the previous list in place.
            lierda.UIService.DB.Setting.Print print = area.Prints.Where(it => it.TemplateType == 2).FirstOrDefaultEx();
            if (print == null)
                return this._inchSource;

            // Clearing empties the old list instance before a new one replaces it, so a list
            // handed out by an earlier read becomes empty.
            this._inchSource.Clear();

            // Each print method becomes a pair of its Id as key and its Name as text, and that key
            // is what OnSaveCmd stores as TranInch.
            this._inchSource = print.PrintMethods.Select(it => new KeyValuePair<int, string>(it.Id, it.Name)).ToList();

            return this._inchSource;
        }
        #endregion
    }
}
