/*
 * Nests the canvas graphics onto a paper roll chosen in a bound window, using user settings for
 * height, gap, rotation, split size and run time. OnSubmit first fetches the balance through
 * AccountInfoCache and starts StartLocalNesting only when a non-expired balance comes back.
 * StartLocalNesting reads the settings on the calling thread, then runs Nesting.dll
 * (AutolayoutNesting) on a worker delegate and hands its plot text back to the canvas through
 * DispatcherUiAction.
 * ProgressStart, ProgressEnd and ProgressStop together switch the window between its idle and
 * running states. Every length shown to the user passes through GetMeterValue, so it is in metres
 * or inches, never millimetres.
 */
using Business;
using Business.Cache;
using Business.Entity;
using Clipper2Lib;
using Common;
using Common.Model;
using GalaSoft.MvvmLight.CommandWpf;
using CanvasView.Design;
using CanvasView.Design.View;
using CanvasView.Model;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FormsTextBox = System.Windows.Controls.TextBox;
using Common.UIFrame.View;
using Common.UIFrame.Control;
using System.Runtime.InteropServices;

namespace CanvasView.ViewModel
{
    /// <summary>
    /// View model behind AutolayoutWin. While a run is in progress the whole window is disabled and
    /// the start and running buttons swap visibility, so the running state must always be ended
    /// through ProgressEnd or ProgressStop.
    /// </summary>
    public class AutolayoutViewModel : ViewModelDefault
    {
        public static readonly DateTime DefaultTime = new DateTime(2011, 5, 24);
        public static readonly DateTime DefaultTime2 = new DateTime(2011, 6, 19);
        public static readonly DateTime DefaultTime3 = new DateTime(2011, 6, 10);
        private const int ExpireSeconds = 15 * 60;
        /// <summary>
        /// Two shared brushes: ProgressStart assigns SolidColorBrush1 to StatusBrush, and
        /// ProgressEnd assigns SolidColorBrush2.
        /// </summary>
        private static SolidColorBrush SolidColorBrush1;
        private static SolidColorBrush SolidColorBrush2;

        static AutolayoutViewModel()
        {
            SolidColorBrush1 = new SolidColorBrush(Color.FromArgb(255, 248, 180, 75));
            // A frozen brush is immutable, so one static instance can be used by every view and
            // thread. CanFreeze is checked first because Freeze throws on a brush that cannot be
            // frozen.
            if (SolidColorBrush1.CanFreeze)
            {
                SolidColorBrush1.Freeze();
            }
            SolidColorBrush2 = new SolidColorBrush(Color.FromArgb(255, 30, 144, 255));
            if (SolidColorBrush2.CanFreeze)
            {
                SolidColorBrush2.Freeze();
            }
        }
        /// <summary>
        /// The constructor fills this with six fixed rolls. Replacing the whole collection raises
        /// PropertyChanged, while adding to the existing one relies on ObservableCollection's own
        /// change events.
        /// </summary>
        public ObservableCollection<PaperDefineItem> PaperDefineItemList
        {
            get { return paperdefineitemlist; }
            set { paperdefineitemlist = value; RaisePropertyChanged("PaperDefineItemList"); }
        }
        public PaperDefineItem SelectPaperDefine
        {
            get { return selectpaperdefine; }
            set { selectpaperdefine = value; RaisePropertyChanged("SelectPaperDefine"); }
        }
        public string StopText
        {
            get { return _stopText; }
            set { _stopText = value; RaisePropertyChanged("StopText"); }
        }

        /// <summary>
        /// StartLocalNesting passes this to the engine as its thread count. The constructor sets it
        /// to 3 for every culture.
        /// </summary>
        public int SplitText
        {
            get { return _splitText; }
            set { _splitText = value; RaisePropertyChanged("SplitText"); }
        }
        public string AlyTip
        {
            get { return _alyTip; }
            set { _alyTip = value; RaisePropertyChanged("AlyTip"); }
        }
        private Guid TaskId;
        private AutolayoutWin _win;
        private CanvasEx _canvas;
        private DesignViewModel _dvm;
        private string _heightLabel;
        private string _gapLabel;
        private string _numberFormatString;
        private string _stepSizeValue;
        /// <summary>
        /// Holds the value in display units (metres or inches) as returned by GetMeterValue. For
        /// example, the default of 2200 in metre mode becomes 2.2.
        /// </summary>
        private double _height;
        private double _gap;
        private string _splitLabel;
        private double _stepSplitMinValue;
        private ObservableCollection<KeyValuePair<double, string>> _timeDropdown;
        /// <summary>
        /// The key is a number of minutes, with -1 standing for the Custom entry.
        /// </summary>
        private KeyValuePair<double, string> _timeSelected;
        private ObservableCollection<KeyValuePair<int, string>> _rotDropdown;
        private KeyValuePair<int, string> _rotSelected;
        private Visibility _splitVisibility;
        private ObservableCollection<KeyValuePair<int, string>> _splitDropdown;
        private KeyValuePair<int, string> _splitSelected;
        private int _splitText;
        private Visibility _engineVisibility;
        private string _alyTip;
        private List<PltGraph3> _srcGraph;
        private BitmapImage _srcImg;
        private float _srcLen;
        private float _srcArea;
        private string _srcRight;
        private BitmapImage _tgtImg;
        private Visibility _tgtVis;
        private string _tgtInfo;
        private string _tgtRight;
        private string _tgtRight2;
        private string _tgtRight3;
        private bool _isRuning;
        private int _progress;
        private string _message;
        private Visibility _startButtonVis;
        private Visibility _runingButtonVis;
        private SolidColorBrush _statusBrush;
        private string _stopText;
        private ICommand _submitCmd;
        private ICommand _stopCmd;
        private ICommand _useCmd;
        private ICommand _lostFocusCmd;
        /// <summary>
        /// ProgressStop cancels, disposes and nulls this token source, so a second stop finds null
        /// and skips it.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        private ObservableCollection<PaperDefineItem> paperdefineitemlist = new ObservableCollection<PaperDefineItem>();
        private PaperDefineItem selectpaperdefine;
        /// <summary>
        /// The account's balance (AccountInfoCache), set through the Balance setter.
        /// </summary>
        private BalanceEntity _balance;
        /// <summary>
        /// 0 on a zh-CN culture and 1 otherwise. It picks the Custom engine time (30 or 600) in
        /// StartLocalNesting and the default message in ProgressStop.
        /// </summary>
        private int _engineCheck;
        private static readonly object _lock = new object();
        /// <summary>
        /// ProgressStop formats this into the CiteGraphLink message when EngineCheck is 1 and no
        /// explicit message was given.
        /// </summary>
        private string TargetPlt;

        /// <summary>
        /// Builds every list and default value before the commands are created, so the bound
        /// controls have a selection by the time the window reads them. The culture test decides
        /// EngineCheck and the tip text.
        /// </summary>
        public AutolayoutViewModel(AutolayoutWin win, CanvasEx canvas, DesignViewModel dvm)
        {
            _win = win;
            _canvas = canvas;
            _dvm = dvm;
            // Six preset rolls that differ only in Height; all of them share a Feed of 1000.
            paperdefineitemlist.Add(new PaperDefineItem() { Height = 1.8F, Width = 1000, PaperDefine = "1" });
            paperdefineitemlist.Add(new PaperDefineItem() { Height = 2.16F, Width = 1000, PaperDefine = "2" });
            paperdefineitemlist.Add(new PaperDefineItem() { Height = 2.4F, Width = 1000, PaperDefine = "3" });
            paperdefineitemlist.Add(new PaperDefineItem() { Height = 2.8F, Width = 1000, PaperDefine = "4" });
            paperdefineitemlist.Add(new PaperDefineItem() { Height = 3.04F, Width = 1000, PaperDefine = "5" });
            paperdefineitemlist.Add(new PaperDefineItem() { Height = 3.2F, Width = 1000, PaperDefine = "6" });
            // Each label format gets the unit symbol from GetMeterSymbol: "M" in metre mode,
            // otherwise "IN".
            HeightLabel = string.Format(LangRD.R_CanvasView("AlyHeight"), GetMeterSymbol());
            SplitLabel = string.Format(LangRD.R_CanvasView("PaperDefine"), GetMeterSymbol());
            GapLabel = string.Format(LangRD.R_CanvasView("AlyGap"), GetMeterSymbol());
            NumberFormatString = GetMeterFormat(0);
            StepSizeValue = GetMeterValue(20).ToString();
            StepSplitMinValue = GetMeterValue(1.8);
            // Millimetre inputs are converted to display units. Gap(20) gives 0.02 in metre
            // mode, and the step size string is "0.02".
            Height = GetMeterValue(2.2 * 1000);
            Gap = GetMeterValue(20);
            ObservableCollection<KeyValuePair<double, string>> source = new ObservableCollection<KeyValuePair<double, string>>();
            // Keys are minutes: a day is 1440, then 10 and 30. The -1 key marks Custom and is not
            // a duration.
            source.Add(new KeyValuePair<double, string>(TimeSpan.FromDays(1).TotalMinutes, LangRD.R_CanvasView("Day")));
            source.Add(new KeyValuePair<double, string>(TimeSpan.FromMinutes(10).TotalMinutes, LangRD.R_CanvasView("Minute10")));
            source.Add(new KeyValuePair<double, string>(TimeSpan.FromMinutes(30).TotalMinutes, LangRD.R_CanvasView("Minute30")));
            source.Add(new KeyValuePair<double, string>(-1.0, LangRD.R_CanvasView("Custom")));
            TimeDropdown = source;
            ObservableCollection<KeyValuePair<int, string>> source2 = new ObservableCollection<KeyValuePair<int, string>>();
            source2.Add(new KeyValuePair<int, string>(1, LangRD.R_CanvasView("RotateGraph") + "1" + LangRD.R_CanvasView("ClockWiseTimes")));
            source2.Add(new KeyValuePair<int, string>(2, LangRD.R_CanvasView("RotateGraph") + "2" + LangRD.R_CanvasView("ClockWiseTimes")));
            source2.Add(new KeyValuePair<int, string>(3, LangRD.R_CanvasView("RotateGraph") + "3" + LangRD.R_CanvasView("ClockWiseTimes")));
            source2.Add(new KeyValuePair<int, string>(4, LangRD.R_CanvasView("RotateGraph") + "4" + LangRD.R_CanvasView("ClockWiseTimes")));
            RotDropdown = source2;
            SplitVisibility = Visibility.Visible;
            ObservableCollection<KeyValuePair<int, string>> splitDropdown = new ObservableCollection<KeyValuePair<int, string>>();
            splitDropdown.Add(new KeyValuePair<int, string>(5000, LangRD.R_CanvasView("DivideGraph") + "5000 " + LangRD.R_CanvasView("DivideConstraint")));
            splitDropdown.Add(new KeyValuePair<int, string>(7000, LangRD.R_CanvasView("DivideGraph") + "7000 " + LangRD.R_CanvasView("DivideConstraint")));
            splitDropdown.Add(new KeyValuePair<int, string>(10000, LangRD.R_CanvasView("DivideGraph") + "10000 " + LangRD.R_CanvasView("DivideConstraint")));
            splitDropdown.Add(new KeyValuePair<int, string>(-1, LangRD.R_CanvasView("Custom")));
            SplitDropdown = splitDropdown;
            // Defaults are the 10-minute time, 4 rotations and the 10000 split. FirstOrDefault on
            // a KeyValuePair list returns the default pair (key 0, null text) if no key matches,
            // never null.
            TimeSelected = source.FirstOrDefault((KeyValuePair<double, string> x) => x.Key == 10.0);
            RotSelected = source2.FirstOrDefault((KeyValuePair<int, string> x) => x.Key == 4);
            SplitSelected = splitDropdown.FirstOrDefault((KeyValuePair<int, string> x) => x.Key == 10000);
            InputInitialize();
            // The match is a case-insensitive substring search on the culture name, so any name
            // containing "zh-CN" takes the first branch.
            if (CultureInfo.CurrentCulture.Name.IndexOf("zh-CN", StringComparison.CurrentCultureIgnoreCase) > -1)
            {
                EngineCheck = 0;
                StopText = "";
                SplitText = 3;
                AlyTip = "";
            }
            else
            {
                EngineCheck = 1;
                StopText = "";
                SplitText = 3;
                AlyTip = "Use 800 nesting times can get better result.\nThis nest will limit the scrimmage area to app 2 meters * 100 meters.\nUse larger time if you choose a bigger split box.";
            }
            // CanSubmit disables the submit command while the canvas is empty or a run is in
            // progress. OnSubmit sets IsRuning first, which locks out a second submit.
            _submitCmd = new RelayCommand(OnSubmit, CanSubmit);
            _stopCmd = new RelayCommand(OnStopCmd);
            _useCmd = new RelayCommand(OnUse);
            _lostFocusCmd = new RelayCommand<object>(delegate (object x)
            {
                FormsTextBox formsTextBox = x as FormsTextBox;
                if (formsTextBox != null)
                {
                    BindingExpression bindingExpression = formsTextBox.GetBindingExpression(FormsTextBox.TextProperty);
                    bindingExpression.UpdateSource();
                }
            });
        }

        /// <summary>
        /// The setter also raises BalanceDescript so the bound summary text refreshes. It does not
        /// raise BalanceLimitDescript or BalanceUnLimitDescript.
        /// </summary>
        public BalanceEntity Balance
        {
            get { return _balance; }
            set
            {
                _balance = value;
                RaisePropertyChanged("Balance");
                RaisePropertyChanged("BalanceDescript");
            }
        }

        /// <summary>
        /// Returns an empty string when there is no balance or it has expired. A Limit balance
        /// shows the remaining amount; any other type shows the expiry time.
        /// </summary>
        public string BalanceDescript
        {
            get
            {
                if (Balance == null || (Balance.IsExpire == true))
                {
                    return "";
                }
                else
                {
                    if (Balance.BalanceType == IntBalanceType.Limit)
                        return BalanceLimitDescript;
                    else
                        return BalanceUnLimitDescript;
                }
            }
        }

        public string BalanceLimitDescript
        {
            get
            {
                if (Balance == null || (Balance.IsExpire == true))
                {
                    return "";
                }
                else
                {
                    // The amount always shows two decimals; for example, 12.5 is shown as "12.50".
                    return string.Format(LangRD.R_CanvasView("AlyBalanceLimitDescript"), Balance.Balance.ToString("0.00"));
                }
            }
        }

        public string BalanceUnLimitDescript
        {
            get
            {
                if (Balance == null || (Balance.IsExpire == true))
                {
                    return "";
                }
                else
                {
                    return string.Format(LangRD.R_CanvasView("AlyBalanceUnLimitDescript"), Balance.ExpireTime.ToString());
                }
            }
        }

        public string HeightLabel
        {
            get { return _heightLabel; }
            set { _heightLabel = value; RaisePropertyChanged("HeightLabel"); }
        }

        public string SplitLabel
        {
            get { return _splitLabel; }
            set { _splitLabel = value; RaisePropertyChanged("SplitLabel"); }
        }

        public double StepSplitMinValue
        {
            get { return _stepSplitMinValue; }
            set { _stepSplitMinValue = value; RaisePropertyChanged("StepSplitMinValue"); }
        }

        public string GapLabel
        {
            get { return _gapLabel; }
            set { _gapLabel = value; RaisePropertyChanged("GapLabel"); }
        }

        public string NumberFormatString
        {
            get { return _numberFormatString; }
            set { _numberFormatString = value; RaisePropertyChanged("NumberFormatString"); }
        }

        public string StepSizeValue
        {
            get { return _stepSizeValue; }
            set { _stepSizeValue = value; RaisePropertyChanged("StepSizeValue"); }
        }

        /// <summary>
        /// Bound to the height input in display units; StartLocalNesting takes it as the sheet width.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set { _height = value; RaisePropertyChanged("Height"); }
        }

        public double Gap
        {
            get { return _gap; }
            set { _gap = value; RaisePropertyChanged("Gap"); }
        }

        public ObservableCollection<KeyValuePair<double, string>> TimeDropdown
        {
            get { return _timeDropdown; }
            set { _timeDropdown = value; RaisePropertyChanged("TimeDropdown"); }
        }

        public KeyValuePair<double, string> TimeSelected
        {
            get { return _timeSelected; }
            set { _timeSelected = value; RaisePropertyChanged("TimeSelected"); }
        }

        public ObservableCollection<KeyValuePair<int, string>> RotDropdown
        {
            get { return _rotDropdown; }
            set { _rotDropdown = value; RaisePropertyChanged("RotDropdown"); }
        }

        public KeyValuePair<int, string> RotSelected
        {
            get { return _rotSelected; }
            set { _rotSelected = value; RaisePropertyChanged("RotSelected"); }
        }

        public Visibility SplitVisibility
        {
            get { return _splitVisibility; }
            set { _splitVisibility = value; RaisePropertyChanged("SplitVisibility"); }
        }

        public ObservableCollection<KeyValuePair<int, string>> SplitDropdown
        {
            get { return _splitDropdown; }
            set { _splitDropdown = value; RaisePropertyChanged("SplitDropdown"); }
        }

        public KeyValuePair<int, string> SplitSelected
        {
            get { return _splitSelected; }
            set { _splitSelected = value; RaisePropertyChanged("SplitSelected"); }
        }

        /// <summary>
        /// Setting this after construction changes the engine time and the final message of the
        /// next run.
        /// </summary>
        public int EngineCheck
        {
            get { return _engineCheck; }
            set { _engineCheck = value; RaisePropertyChanged("EngineCheck"); }
        }

        public Visibility EngineVisibility
        {
            get { return _engineVisibility; }
            set { _engineVisibility = value; RaisePropertyChanged("EngineVisibility"); }
        }

        public BitmapImage SrcImg
        {
            get { return _srcImg; }
            set { _srcImg = value; RaisePropertyChanged("SrcImg"); }
        }

        public float SrcLen
        {
            get { return _srcLen; }
            set { _srcLen = value; RaisePropertyChanged("SrcLen"); }
        }

        public float SrcArea
        {
            get { return _srcArea; }
            set { _srcArea = value; RaisePropertyChanged("SrcArea"); }
        }

        public string SrcRight
        {
            get { return _srcRight; }
            set { _srcRight = value; RaisePropertyChanged("SrcRight"); }
        }

        public BitmapImage TgtImg
        {
            get { return _tgtImg; }
            set { _tgtImg = value; RaisePropertyChanged("TgtImg"); }
        }

        public Visibility TgtVis
        {
            get { return _tgtVis; }
            set { _tgtVis = value; RaisePropertyChanged("TgtVis"); }
        }

        public string TgtInfo
        {
            get { return _tgtInfo; }
            set { _tgtInfo = value; RaisePropertyChanged("TgtInfo"); }
        }

        public string TgtRight
        {
            get { return _tgtRight; }
            set { _tgtRight = value; RaisePropertyChanged("TgtRight"); }
        }

        public string TgtRight2
        {
            get { return _tgtRight2; }
            set { _tgtRight2 = value; RaisePropertyChanged("TgtRight2"); }
        }

        public string TgtRight3
        {
            get { return _tgtRight3; }
            set { _tgtRight3 = value; RaisePropertyChanged("TgtRight3"); }
        }

        /// <summary>
        /// CanSubmit reads this, so it must be cleared on every exit path. ProgressStop and
        /// OnStopCmd both set it to false.
        /// </summary>
        public bool IsRuning
        {
            get { return _isRuning; }
            set { _isRuning = value; RaisePropertyChanged("IsRuning"); }
        }

        public int Progress
        {
            get { return _progress; }
            set { _progress = value; RaisePropertyChanged("Progress"); }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; RaisePropertyChanged("Message"); }
        }

        public Visibility StartButtonVis
        {
            get { return _startButtonVis; }
            set { _startButtonVis = value; RaisePropertyChanged("StartButtonVis"); }
        }

        public Visibility RuningButtonVis
        {
            get { return _runingButtonVis; }
            set { _runingButtonVis = value; RaisePropertyChanged("RuningButtonVis"); }
        }

        public SolidColorBrush StatusBrush
        {
            get { return _statusBrush; }
            set { _statusBrush = value; RaisePropertyChanged("StatusBrush"); }
        }

        public ICommand SubmitCmd
        {
            get
            {
                return _submitCmd;
            }
        }

        public ICommand StopCmd
        {
            get
            {
                return _stopCmd;
            }
        }

        public ICommand UseCmd
        {
            get
            {
                return _useCmd;
            }
        }
        /// <summary>
        /// Does nothing when the canvas is empty, and then leaves IsRuning as OnSubmit set it.
        /// Otherwise it copies the settings into locals, puts the window into the running state
        /// and runs the engine call on a worker delegate.
        /// </summary>
        private void StartLocalNesting()
        {
            if (_dvm.CopyList.Count <= 0)
            {
                return;
            }
            // The canvas outlines (InputInitialize) go to Nesting.dll as pattern text; the placed
            // outlines come back through MY_NESTING_RESULT_CALLBACK, kept referenced for the run.
            AutolayoutNesting.NESTING_RESULT_CALLBACK callback = MY_NESTING_RESULT_CALLBACK;
            // The bound values are copied here, on the calling thread, so the worker uses a fixed
            // snapshot even if the user changes a control during the run. In millimetres: the
            // roll's height is the sheet width; a sheet is as long as the split choice (Custom:
            // the chosen paper, in metres; none: one sheet); sheets and outlines lie Gap apart.
            // Nesting.dll takes no rotation count.
            double width = Height / GetMeterValue(1);
            double height = SplitSelected.Key > 0 ? SplitSelected.Key : (SelectPaperDefine?.Height ?? 0) * 1000;
            double gap = Gap / GetMeterValue(1);
            double panel_space = gap;
            int threadcount = SplitText;
            // The chosen time in seconds; Custom keeps the engine time of EngineCheck.
            int time = TimeSelected.Key > 0 ? (int)(TimeSelected.Key * 60) : EngineCheck == 0 ? 30 : 600;
            IntPtr plt = Marshal.StringToHGlobalAnsi(PltHelper3.GetContent(_srcGraph));
            // The window is disabled before the worker starts, so no input reaches the view model
            // while the engine runs. BeginInvoke on the Action delegate runs the body on a
            // thread-pool thread and returns at once.
            ProgressStart();
            ((Action)delegate
            {
                int result;
                string error = null;
                try
                {
                    result = AutolayoutNesting.Nesting(plt, width, height, panel_space, gap, callback, threadcount, time);
                }
                catch (Exception ex) // the library is missing or does not load
                {
                    result = -1;
                    error = ex.Message;
                }
                finally
                {
                    Marshal.FreeHGlobal(plt);
                    GC.KeepAlive(callback);
                }
                // The result is handed to DispatcherUiAction rather than applied on the worker
                // thread, because the canvas and the bound properties belong to the window. Only a
                // finished run (0) is placed and counted; a stopped or failed one says so.
                DispatcherUiAction(delegate
                {
                    if (result == 0)
                    {
                        _dvm.Fomart(new List<DataInfo> { new DataInfo { DataContent = Balance.TgtPlt } });
                        ProgressEnd(0, isSuccessEnd: true);
                    }
                    else
                    {
                        ProgressStop(result == 1 ? LangRD.R_CanvasView("AutoLayout_User_Cancel") : string.Format(LangRD.R_CanvasView("ExceedMaximumTask"), error ?? result.ToString()));
                    }
                });
            }).BeginInvoke(null, null);
        }

        /// <summary>
        /// Fetches the balance first. A usable balance starts nesting; a missing or expired one
        /// only shows the running state while the balance is fetched again, then ends through
        /// ProgressStop.
        /// </summary>
        private void OnSubmit()
        {
            IsRuning = true;
            // LoadBalance assigns through the Balance setter, so the balance summary text
            // refreshes before the check below.
            LoadBalance();
            if (Balance != null && (Balance.IsExpire != true))
            {
                StartLocalNesting();
            } else
            {
                // ProgressStop at the end clears IsRuning, restores the buttons and says why
                // nothing was laid out.
                DispatcherUiAction(ProgressStart);
                AccountInfoCache.Instance.SetBalanceEntity();
                Balance = AccountInfoCache.Instance.BalanceEntity;
                DispatcherUiAction(delegate
                {
                    ProgressStop(LangRD.R_CanvasView("AlyBalanceExpired"));
                });
            }
        }

        /// <summary>
        /// Clears IsRuning at once so the submit command becomes available again, stops the
        /// engine, then ends the run with the user-cancel message.
        /// </summary>
        private void OnStopCmd()
        {
            IsRuning = false;
            AutolayoutNesting.StopNesting();
            DispatcherUiAction(delegate
            {
                ProgressStop(LangRD.R_CanvasView("AutoLayout_User_Cancel"));
            });
        }

        /// <summary>
        /// The engine's result: the placed outlines as pattern text, kept as the balance's target.
        /// </summary>
        private void MY_NESTING_RESULT_CALLBACK(double len, string plt)
        {
            Balance.TgtPlt = plt;
        }

        /// <summary>
        /// The nesting input: the canvas outlines as plot graphs (millimetres); a closed outline ends
        /// at its first point again.
        /// </summary>
        private void InputInitialize()
        {
            _srcGraph = _dvm.CopyList.Select(p => new PltGraph3(p.OutlinePoints.Select(k => new PltPoint3(k.X, k.Y)))).ToList();
        }

        /// <summary>
        /// The window closes: a run still going is stopped.
        /// </summary>
        public void Clear()
        {
            if (IsRuning)
                OnStopCmd();
        }

        /// <summary>
        /// Restores the idle window state without a message and without counting a run.
        /// </summary>
        private void OnUse()
        {
            DispatcherUiAction(delegate
            {
                ProgressEnd(0);
            });
        }

        private void Initialize()
        {
            _dvm.Fomart(new List<DataInfo> { new DataInfo { DataContent = _balance.TgtPlt } });
            DispatcherUiAction(delegate
            {
                ProgressEnd(0);
            });
        }

        /// <summary>
        /// Disables the whole window, shows the running button and applies the running brush.
        /// ProgressEnd reverses each of these steps.
        /// </summary>
        private void ProgressStart()
        {
            _win.IsEnabled = false;
            StartButtonVis = Visibility.Collapsed;
            RuningButtonVis = Visibility.Visible;
            StatusBrush = SolidColorBrush1;
        }

        /// <summary>
        /// Always re-enables the window and restores the idle buttons and brush. Only a successful
        /// end adds to the run count and then posts ProgressStop with a message.
        /// </summary>
        private void ProgressEnd(int errors, bool isSuccessEnd = false)
        {
            _win.IsEnabled = true;
            StartButtonVis = Visibility.Visible;
            RuningButtonVis = Visibility.Collapsed;
            StatusBrush = SolidColorBrush2;
            if (isSuccessEnd)
            {
                // Reached only from StartLocalNesting, which OnSubmit calls after checking that
                // Balance is not null.
                this.Balance.AutoLayoutCount++;
                DispatcherUiAction(delegate
                {
                    // With errors at 0, which is what every call here passes, the plain success
                    // text is chosen. A positive count would be formatted into
                    // AutoLayout_PlainOver.
                    string msg = errors <= 0 ? LangRD.R_CanvasView("AutoLayout_Success") : string.Format(LangRD.R_CanvasView("AutoLayout_PlainOver"), errors);
                    ProgressStop(msg);
                });
            }
        }

        /// <summary>
        /// Ends a run from any path. It clears IsRuning, cancels any pending token source, puts the
        /// window back to idle and sets the status message.
        /// </summary>
        private void ProgressStop(string msg = null)
        {
            IsRuning = false;
            try
            {
                // If Cancel or Dispose throws, the error is shown as a warning, and the finally
                // block still restores the window.
                if (_tokenSource != null)
                {
                    _tokenSource.Cancel();
                    _tokenSource.Dispose();
                    _tokenSource = null;
                }
            }
            catch (Exception ex)
            {
                MessageService.Show(string.Format(LangRD.R_CanvasView("ExceedMaximumTask"), ex.Message));
            }
            finally
            {
                // ProgressEnd is called with isSuccessEnd false here, so it does not post
                // ProgressStop again. This stops the success path from looping between the two
                // methods.
                ProgressEnd(0, isSuccessEnd: false);
                // An explicit message wins. Otherwise EngineCheck 1 shows the TargetPlt link text,
                // and EngineCheck 0 shows the plain success text.
                if (msg != null)
                {
                    Message = msg;
                }
                else if (EngineCheck == 1)
                {
                    Message = string.Format(LangRD.R_CanvasView("CiteGraphLink"), TargetPlt);
                }
                else
                {
                    Message = LangRD.R_CanvasView("AutoLayout_Success");
                }
            }
        }

        private BitmapImage ToImage(byte[] data)
        {
            if (data != null)
            {
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = new MemoryStream(data);
                bitmapImage.EndInit();
                if (bitmapImage.CanFreeze)
                {
                    bitmapImage.Freeze();
                }
                return bitmapImage;
            }
            return null;
        }

        /// <summary>
        /// Evaluated by RelayCommand, so the button state depends on the entity count and IsRuning
        /// at the moment the command is queried.
        /// </summary>
        private bool CanSubmit()
        {
            return _dvm.CopyList.Count > 0 && !IsRuning;
        }

        private bool IsEmpty(DateTime? dateTime)
        {
            return dateTime == null || dateTime == DefaultTime || dateTime == DefaultTime2 || dateTime == DefaultTime3;
        }

        /// <summary>
        /// Goes through the Balance setter rather than the field, so BalanceDescript change
        /// notification is raised.
        /// </summary>
        private void LoadBalance()
        {
            AccountInfoCache.Instance.SetBalanceEntity();
            Balance = AccountInfoCache.Instance.BalanceEntity;
        }

        private static bool IsWindows7()
        {
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
            if (registryKey != null)
            {
                return Convert.ToDouble((from x in registryKey.GetValue("CurrentVersion").ToString().Split('.')
                    select x.Trim()).First()) < 6.2;
            }
            return false;
        }

        /// <summary>
        /// Converts millimetres to display units. In metre mode 20 becomes 20 / 1000 = 0.02; in
        /// inch mode, 20 × 0.03937 is about 0.787.
        /// </summary>
        private static double GetMeterValue(double v)
        {
            MeterLanguage meterLanguage = (MeterLanguage)SettingManage.Instance.Inch;
            double result;
            switch (meterLanguage)
            {
                case MeterLanguage.Meter:
                    result = v / 1000.0;
                    break;
                case MeterLanguage.Inch:
                    result = v * 0.0393700787401575;
                    break;
                default:
                    // Any unit setting other than Meter or Inch throws, and the constructor calls
                    // this, so construction fails too.
                    throw new InvalidOperationException("MeterLanguage 值错误");
            }
            return result;
        }

        /// <summary>
        /// Metre mode gives "G0" for a whole number and "G2" otherwise; the constructor passes 0,
        /// so it gets "G0". Inch mode always gives "G4", and any other setting throws.
        /// </summary>
        private static string GetMeterFormat(double v)
        {
            MeterLanguage meterLanguage = (MeterLanguage)SettingManage.Instance.Inch;
            if (meterLanguage == MeterLanguage.Meter)
            {
                if (Math.Truncate(v) == v)
                {
                    return "G0";
                }
                return "G2";
            }
            if (meterLanguage != MeterLanguage.Inch)
            {
                throw new InvalidOperationException("MeterLanguage 值错误");
            }
            return "G4";
        }

        /// <summary>
        /// Unlike GetMeterValue and GetMeterFormat, this never throws: any setting that is not
        /// Meter gives "IN".
        /// </summary>
        private static string GetMeterSymbol()
        {
            MeterLanguage meterLanguage = (MeterLanguage)SettingManage.Instance.Inch;
            if (meterLanguage == MeterLanguage.Meter)
            {
                return "M";
            }
            return "IN";
        }

        /// <summary>
        /// Has the same (len, plt) signature as MY_NESTING_RESULT_CALLBACK, the method registered
        /// as the engine's OnNesting handler.
        /// </summary>
        public delegate void NESTING_RESULT_CALLBACK(double len, string plt);
    }
}
