/*
 * Holds the language and print option (millimetre or inch) chosen in the settings window and saves
 * them on the server (BasicApis.ConfigureSave). Current values come from BasicApis.ConfigureInfo at
 * construction, on ViewLoaded and on reset, while the default command picks zh-CN and print key 1.
 * The languages are the program's (UILangRD.Language); GetSource builds the print option list on
 * every read of InchSource, so Language is always assigned before Inch. Saving checks both
 * choices, then runs the save on a background task, applies a saved choice (appSettings INCH,
 * which SettingManage reads; a new language through ChildWindowToMainWindowEvent, as the language
 * menu does) and reports only failures.
 */
#region Using Directives

using Business;

using Common;
using Core.Event.ToMain;
using Core.Extensions;
using Core.Kernel;
using LanguageResource;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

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
        /// Backing list returned by GetSource.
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
                // The languages the program has texts for (culture name, shown name).
                return UILangRD.Language.CountryEnum();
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
                // Looked up once through LanguageHelper.GetString and cached, so later reads keep
                // the first text.
                if (_languageLabel == null)
                { _languageLabel = LanguageHelper.GetString("_Language"); }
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
            // The checks below show a localized message and save nothing.
            // Keys of 0 or below are rejected, including an Inch never assigned, since a default
            // KeyValuePair has Key 0; likewise an unassigned Language has a null Key.
            if (this.Inch.Key <= 0)
            { MessageService.Show(LanguageHelper.GetString("PrintInVal")); return; }

            if (this.Language.Key == null)
            { MessageService.Show(LanguageHelper.GetString("LangInVal")); return; }

            ConfigureInput input = new ConfigureInput();
            input.CountryCode = this.Language.Key;
            input.Inch = this.Inch.Key;
            var language = this.Language;

            // Runs the setting change off the calling thread, so the command returns before the
            // save finishes.
            var task = System.Threading.Tasks.Task.Run(() => BasicApis.ConfigureSave(input));
            task.ContinueWith(t =>
            {
                // The continuation shows an error box when the save threw, a warning when the
                // server refused it, and applies the choices on success.
                if (t.IsFaulted)
                {
                    MessageService.Show(t.Exception.GetBaseException().Message, "保存设置异常");
                }
                else
                {
                    if (!t.Result)
                    {
                        MessageService.Show(LanguageHelper.GetString("com.tip.operation.fail"), LanguageHelper.GetString("Warning"));
                        return;
                    }
                    CustomConfigurationManager.Save("INCH", input.Inch.ToString());
                    if (language.Key != LanguageHelper.Culture.Name)
                    {
                        this.DispatcherUiAction(() => Messenger.Default.Send(new ChildWindowToMainWindowEvent(this, ClientOperationEnum.Change_Language.GetDescription(), new { language })));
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
            // Close returns to the module shown under the settings window: the window's opener
            // puts its closing in CloseAction.
            this.CloseAction?.Invoke(this);
        }

        #endregion

        #region Function

        /// <summary>
        /// 加载设置信息
        /// </summary>
        private void LoadConfigure()
        {
            Business.ConfigureOutput configure = BasicApis.ConfigureInfo() ?? new ConfigureOutput();

            // Language is set first, then Inch is searched by the saved Inch among the print
            // options; a saved value with no option leaves the choice empty.
            this.Language = this.LanguageSource.Where(it => it.Key == configure.CountryCode).FirstOrDefault();
            this.Inch = this.InchSource.Where(it => it.Key == configure.Inch).FirstOrDefault();
        }
        /// <summary>
        /// 加载默认设置
        /// </summary>
        private void LoadDefault()
        {

            //操作默认值
            this.Language = this.LanguageSource.Where(it => it.Key == "zh-CN").FirstOrDefault();
            // Same order as LoadConfigure: language zh-CN first, then the print option whose
            // key is 1.
            this.Inch = this.InchSource.Where(it => it.Key == 1).FirstOrDefault();
        }
        /// <summary>
        /// 获取打印选项集合
        /// </summary>
        /// <returns></returns>
        private List<KeyValuePair<int, string>> GetSource()
        {
            // Each option is a pair of its key and its text (in the selected language's texts),
            // and that key is what OnSaveCmd stores as Inch: 1 millimetre, 2 inch.
            this._inchSource = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, LanguageHelper.GetString("_Millimetre")),
                new KeyValuePair<int, string>(2, LanguageHelper.GetString("_Inch"))
            };

            return this._inchSource;
        }
        #endregion
    }
}
