/*
 * Hosts the drawing canvas and its toolbar, and passes almost every button click straight to a
 * command on the DesignViewModel taken from the DataContext. On the first Loaded event it starts
 * recovery tracking before calling vm.Loaded. After that, the view model's edit events
 * trigger debounced captures of a CanvasRecoveryDraft, and a 30-second timer adds periodic
 * captures. RestoreRecoveryDraft and ConfirmCloseWithRecovery use the same session to reload a
 * draft or decide whether a close may go ahead. The rest opens vehicle data, keeps the recent-file
 * list, and holds polygon helpers for union, intersection, exclusion and containment tests.
 * A draft holds the canvas as pattern text, its panel and view; the print and cutting buttons open
 * the print window through the view model's PlayCommand and CuttingCommand. The mouse on the
 * canvas goes to the view model's tools, and the setting
 * dialogs (panel, rectangle size, arc, move unit, equal-distance copy) hand their values to it.
 */
using CanvasView.EditMudle;
using CanvasView.Input;
using CanvasView.Model;
using CanvasView.ViewModel;
using Clipper2Lib;
using Common.UIFrame.Control.List;
using Common.UIFrame.Flow;
using Common.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using CanvasView.Design.Control;
using CanvasView.Design.View;
using CanvasView.Recovery;

namespace CanvasView.Design
{
    public partial class DesignUserCtrl : UserControl
    {
        /// <summary>
        /// Filled once in the constructor from the DataContext cast. The code never reassigns it,
        /// so every handler relies on the XAML supplying a DesignViewModel.
        /// </summary>
        private DesignViewModel _vm = null;
        public DesignViewModel vm
        {
            get { return _vm; }
        }
        /// <summary>
        /// Created only in SubscribeRecoveryViewModel, and only when the tracked view model
        /// changes. While it is null, capturing and clearing do nothing.
        /// </summary>
        private CanvasRecoverySession recoverySession;
        /// <summary>
        /// Fires every CanvasRecoveryOptions.IntervalSeconds (30) seconds and captures a draft
        /// whenever IsWork is true, whether or not anything was edited.
        /// </summary>
        private DispatcherTimer recoveryTimer;
        /// <summary>
        /// Restarted on every change, so it fires 2 seconds after the last change in a burst.
        /// </summary>
        private DispatcherTimer recoveryDebounceTimer;
        /// <summary>
        /// Makes sure that, for each session, only the first change queues an extra idle-time
        /// capture. That capture records the state as the edit begins.
        /// </summary>
        private bool recoveryBaselineScheduled;
        /// <summary>
        /// Prevents a second subscription to the view-model events and to view.GraphInput. The
        /// GraphInput handler is a lambda, so it cannot be removed later.
        /// </summary>
        private bool recoveryEventsAttached;
        /// <summary>
        /// The view model whose SaveSucceeded event is subscribed. Comparing it with vm decides
        /// whether a fresh recovery session is needed.
        /// </summary>
        private DesignViewModel recoveryViewModel;
        /// <summary>
        /// The draft this screen writes: a new one, or the one it was restored from.
        /// </summary>
        private string recoveryDraftId = Guid.NewGuid().ToString("N");
        private CanvasRecoveryDraft restoredDraft;
        /// <summary>
        /// The change callback only forwards to the instance method. Captures check IsWork when
        /// they run, so turning it off stops new drafts but leaves timers running.
        /// </summary>
        public static readonly DependencyProperty IsWorkProperty = DependencyProperty.Register(
           "IsWork", typeof(bool), typeof(DesignUserCtrl),
           new PropertyMetadata(false, OnIsWorkChange));
        public bool IsWork
        {
            get
            {
                return (bool)GetValue(IsWorkProperty);
            }
            set
            {
                SetValue(IsWorkProperty, value);
            }
        }
        public DesignUserCtrl()
        {
            // The whole setup runs as a delegate passed to ExceptionCatchEvent.
            this.ExceptionCatchEvent(() =>
            {
                this.InitializeComponent();

                // This must come after InitializeComponent, because the DataContext is set from
                // XAML.
                this._vm = this.DataContext as DesignViewModel;

                this.Loaded += DesignUserCtrl_Loaded;
                this.Unloaded += DesignUserCtrl_Unloaded;

                // Hands the view model the canvas and edit rectangle it draws on. The view gets
                // the same editRect, so both work on one instance.
                this._vm.CanvasView = this.view;
                this._vm.EditRect = this.editRect;

                this.view.EditRect = this.editRect;

                // Labels are localized only while CopyBT does not already show the localized copy
                // text, so controls that already carry the translated content are left alone.
                if (CopyBT.Content as string != LangRD.R_CanvasView("canvasview12"))
                {
                    CopyBT.ToolTip = LangRD.R_CanvasView("canvasview12");
                    PasteBT.ToolTip = LangRD.R_CanvasView("canvasview13");
                    DeleteBT.ToolTip = LangRD.R_CanvasView("canvasview14");
                    DeleteAllBT.ToolTip = LangRD.R_CanvasView("canvasview15");
                    UndoBT.ToolTip = LangRD.R_CanvasView("canvasview16");
                    RedoBT.ToolTip = LangRD.R_CanvasView("canvasview17");
                    GroupBT.ToolTip = LangRD.R_CanvasView("canvasview18");
                    UnGroupBT.ToolTip = LangRD.R_CanvasView("canvasview19");
                    MirroringBT.ToolTip = LangRD.R_CanvasView("canvasview25");
                    MirroringYBT.ToolTip = LangRD.R_CanvasView("canvasview26");
                    MoveLeftButtomBT.ToolTip = LangRD.R_CanvasView("canvasview131");
                    CopyBT.Content = LangRD.R_CanvasView("canvasview12");//"复制";
                    PasteBT.Content = LangRD.R_CanvasView("canvasview13");//"粘贴";
                    DeleteBT.Content = LangRD.R_CanvasView("canvasview14");//"删除";
                    DeleteAllBT.Content = LangRD.R_CanvasView("canvasview15");//"删除所有";
                    UndoBT.Content = LangRD.R_CanvasView("canvasview16");//"撤销";
                    RedoBT.Content = LangRD.R_CanvasView("canvasview17");//"还原";
                    GroupBT.Content = LangRD.R_CanvasView("canvasview18");//"组合";
                    UnGroupBT.Content = LangRD.R_CanvasView("canvasview19");//"解组";
                    MirroringBT.Content = LangRD.R_CanvasView("canvasview25");//"横向对称";
                    MirroringYBT.Content = LangRD.R_CanvasView("canvasview26");//"纵向对称";
                    MoveLeftButtomBT.Content = LangRD.R_CanvasView("canvasview131");//"移动到左下角";
                }

                this.menu1.MouseEnter += MenuItem_MouseEnter;
                this.menu1.MouseLeave += MenuItem_MouseLeave;
                this.menu2.MouseEnter += MenuItem_MouseEnter;
                this.menu2.MouseLeave += MenuItem_MouseLeave;
                this.menu3.MouseEnter += MenuItem_MouseEnter;
                this.menu3.MouseLeave += MenuItem_MouseLeave;
                this.menu4.MouseEnter += MenuItem_MouseEnter;
                this.menu4.MouseLeave += MenuItem_MouseLeave;
                // Hovering menu5 may hide its second item. See SetMenuItemHidden for when this
                // happens.
                this.menu5.MouseEnter += (object sender, System.Windows.Input.MouseEventArgs e) =>
                {
                    MenuItem_MouseEnter(sender, e);
                    SetMenuItemHidden((MenuItem)((Menu)sender).Items[1]);
                };
                this.menu5.MouseLeave += MenuItem_MouseLeave;
                // Clicking the toggle while an item is hidden shows all items again, but only if
                // the current millisecond value minus the one recorded by MenuDelayElapsed is at
                // least 500. Clicking while nothing is hidden forces the toggle back to unchecked.
                this.menu5.FindVisualChild<ToggleButton>().Click += (object sender, RoutedEventArgs e) =>
                {
                    if (menuItemHidden)
                    {
                        if (Environment.TickCount - this.moduleItem.LongMS >= 500)
                        {
                            menuItemHidden = false;
                            foreach (var item in this.menu5.Items)
                            {
                                if (item is MenuItem it) it.Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else
                    {
                        this.menu5.FindVisualChild<ToggleButton>().IsChecked = false;
                    }
                };
            });
        }
        /// <summary>
        /// Hides the given item only while the menu5 toggle is not checked. It then schedules
        /// MenuDelayElapsed 100 ms later to stamp the time. A checked toggle, or a missing one,
        /// makes the item visible and clears the flag.
        /// </summary>
        private void SetMenuItemHidden(System.Windows.Controls.MenuItem x)
        {
            var toggle = this.menu5.FindVisualChild<ToggleButton>();
            if (toggle != null && toggle.IsChecked != true)
            {
                x.Visibility = Visibility.Hidden;
                this.menuItemHidden = true;
                TimeDelay.TimeDelayHelper.Do(100, MenuDelayElapsed);
            }
            else
            {
                x.Visibility = Visibility.Visible;
                this.menuItemHidden = false;
            }
        }
        /// <summary>
        /// Records the millisecond part of the current time on moduleItem. The menu5 toggle handler
        /// compares against this stamp.
        /// </summary>
        private void MenuDelayElapsed(object timerSender, EventArgs timerArgs)
        {
            this.moduleItem.LongMS = Environment.TickCount;
        }
        /// <summary>
        /// The setter also copies the item's FileName into the public field. That name is what
        /// recovery drafts store.
        /// </summary>
        public ModuleItemCarInfoEx ModuleItem
        {
            get
            {
                return this.moduleItem;
            }
            set
            {
                this.moduleItem = value;
                this.FileName = value.FileName;
                this.vm.ModuleItem = value;
            }
        }
        Common.UIFrame.Flow.ModuleItemCarInfoEx moduleItem;
        private bool menuItemHidden;
        public string FileName;
        /// <summary>
        /// Counts one extra undo step whenever the clip list is non-empty, on top of the view
        /// model's own count.
        /// </summary>
        public int UndoCount() { return this.vm.UndoCount() + (vm.ClipList.Count > 0 ? 1 : 0); }
        private bool isFirst
        {
            get;
            set;
        } = true;

        /// <summary>
        /// The first load captures a size 200 wider than the control. BuildRecoveryDraft uses the
        /// same width, so drafts match what vm.Loaded received. Tracking starts before vm.Loaded,
        /// so changes raised while loading already schedule captures.
        /// </summary>
        private void DesignUserCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unloaded drops the timers, so every load without them starts tracking again.
            if (this.recoveryTimer == null)
                this.StartRecoveryTracking();
            if (this.isFirst)
            {
                var lastws = new System.Drawing.Size((int)(this.ActualWidth + 200), (int)this.ActualHeight);
                this.vm.Loaded(lastws);
                this.isFirst = false;
            }

            // This runs on every load, not just the first, so each re-show updates the flow state
            // from the module record.
            if (this.moduleItem != null) Common.ChangeFlowState.ChangeShiftFlowByRecord(this.moduleItem.Record);
        }

        /// <summary>
        /// Stops and drops both timers and unhooks SaveSucceeded. ActionChanged, ImageChanged and
        /// GraphInput stay attached, and the tracked view model is kept, so a later Loaded restarts
        /// the timers and rehooks SaveSucceeded on the same session.
        /// </summary>
        private void DesignUserCtrl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.recoveryTimer != null) { this.recoveryTimer.Stop(); this.recoveryTimer = null; }
            if (this.recoveryDebounceTimer != null) { this.recoveryDebounceTimer.Stop(); this.recoveryDebounceTimer = null; }
            if (this.recoveryViewModel != null)
            {
                this.recoveryViewModel.SaveSucceeded -= this.RecoveryViewModel_SaveSucceeded;
            }
        }

        /// <summary>
        /// Subscribes to the view model first, so that a session exists before either timer can
        /// tick.
        /// </summary>
        private void StartRecoveryTracking()
        {
            this.SubscribeRecoveryViewModel();
            this.recoveryTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(CanvasRecoveryOptions.IntervalSeconds) };
            this.recoveryTimer.Tick += (sender, args) =>
            {
                if (this.IsWork)
                    this.CaptureRecoveryDraft();
            };
            this.recoveryTimer.Start();
            this.recoveryDebounceTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            // Stops itself before capturing, so one burst of edits produces one capture. For
            // example, edits at 0 s, 1 s and 1.5 s give a single capture at about 3.5 s.
            this.recoveryDebounceTimer.Tick += (sender, args) =>
            {
                this.recoveryDebounceTimer.Stop();
                if (this.IsWork)
                    this.CaptureRecoveryDraft();
            };
        }

        private void SubscribeRecoveryViewModel()
        {
            // Starts a new session on the first call, or when the view model instance changes.
            // Resetting the baseline flag lets the new session get its own starting capture.
            if (!ReferenceEquals(this.recoveryViewModel, this.vm))
            {
                this.recoverySession = new CanvasRecoverySession();
                this.recoveryBaselineScheduled = false;
                if (this.restoredDraft != null)
                    this.recoverySession.InitializeRestored(this.restoredDraft);
                else
                    this.recoverySession.InitializeBaseline(this.BuildRecoveryDraft());
            }
            if (this.recoveryViewModel != null)
                this.recoveryViewModel.SaveSucceeded -= this.RecoveryViewModel_SaveSucceeded;
            this.recoveryViewModel = this.vm;
            if (this.recoveryViewModel != null)
                this.recoveryViewModel.SaveSucceeded += this.RecoveryViewModel_SaveSucceeded;
            this.AttachRecoveryEvents();
        }

        private void AttachRecoveryEvents()
        {
            // Removing each handler before adding it keeps the view-model events from being hooked
            // twice. Every edit of the canvas, drawn or not, is an action of the view model.
            if (this.recoveryEventsAttached || this.vm == null)
                return;
            this.vm.ActionChanged -= this.RecoveryActionChanged;
            this.vm.ImageChanged -= this.RecoveryImageChanged;
            this.vm.ActionChanged += this.RecoveryActionChanged;
            this.vm.ImageChanged += this.RecoveryImageChanged;
            this.recoveryEventsAttached = true;
        }

        /// <summary>
        /// These overloads share one name so the method group can bind to events with one-argument
        /// and two-argument delegates. All of them only schedule a capture.
        /// </summary>
        private void RecoveryActionChanged(IEditAction action)
        {
            this.ScheduleRecoveryCapture();
        }

        private void RecoveryActionChanged(IEditAction oldAction, IEditAction newAction)
        {
            this.ScheduleRecoveryCapture();
        }

        private void RecoveryImageChanged(KImage image)
        {
            this.ScheduleRecoveryCapture();
        }

        private void RecoveryImageChanged(KImage oldImage, KImage newImage)
        {
            this.ScheduleRecoveryCapture();
        }

        /// <summary>
        /// Nothing is scheduled unless IsWork is true. The first change of a session queues a
        /// capture at ApplicationIdle, after the change has been processed. Every change restarts
        /// the debounce timer, which is null after Unloaded.
        /// </summary>
        private void ScheduleRecoveryCapture()
        {
            if (!this.IsWork)
                return;
            if (!this.recoveryBaselineScheduled)
            {
                this.recoveryBaselineScheduled = true;
                this.Dispatcher.BeginInvoke(new Action(this.CaptureRecoveryDraft),
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
            if (this.recoveryDebounceTimer != null)
            {
                this.recoveryDebounceTimer.Stop(); this.recoveryDebounceTimer.Start();
            }
        }

        /// <summary>
        /// BuildRecoveryDraft returns null when there is nothing to capture, and that null is
        /// passed on to Capture. Exceptions are logged and swallowed, so a failed capture cannot
        /// escape a timer tick or a dispatcher callback.
        /// </summary>
        private void CaptureRecoveryDraft()
        {
            try { if (this.recoverySession != null) this.recoverySession.Capture(this.BuildRecoveryDraft()); }
            catch (Exception ex) { Common.LogHelper.Error("recovery draft", ex); }
        }

        /// <summary>
        /// A successful save clears what the session has stored. A draft that matches saved work is
        /// then not offered for restore.
        /// </summary>
        private void RecoveryViewModel_SaveSucceeded(object sender, EventArgs e)
        {
            if (this.recoverySession == null)
                return;
            try { this.recoverySession.Commit(this.BuildRecoveryDraft()); }
            catch (Exception ex) { Common.LogHelper.Error("recovery draft", ex); }
        }

        /// <summary>
        /// Returns null when the view model or the view is missing. Otherwise it snapshots the
        /// outlines as pattern text, the panel, the tool in use and the view (scale and scroll
        /// offsets), as this screen's draft of the signed-in user.
        /// </summary>
        private CanvasRecoveryDraft BuildRecoveryDraft()
        {
            var lastws = new System.Drawing.Size((int)(this.ActualWidth + 200), (int)this.ActualHeight);
            if (this.vm == null || this.view == null ||
                lastws.Width <= 0)
            {
                return null;
            }
            return new CanvasRecoveryDraft
            {
                DraftId = this.recoveryDraftId,
                AppName = CanvasRecoveryOptions.AppName,
                UserId = CanvasRecoveryOptions.CurrentUserId,
                UpdatedAtUtc = DateTime.UtcNow,
                Title = this.FileName,
                State = WinActions.CurrentCommand.ToString(),
                CanvasData = this.vm.GetPatternText(),
                PanelSetting = this.vm.PanelSetting,
                HasViewportState = true,
                ShowPercentage = this.vm.Scale,
                OffsetX = this.outside.HorizontalOffset,
                OffsetY = this.outside.VerticalOffset
            };
        }
#if FOREIGN // photo layers of another product (GroupImageControl); the drafts here hold none

        /// <summary>
        /// Only photos with a non-blank source file name get an entry. Each entry stores the file
        /// name and whether the layer was visible.
        /// </summary>
        private List<CanvasRecoveryImage> BuildRecoveryImages()
        {
            var images = new List<CanvasRecoveryImage>();
            if (this.vm == null)
                return images;
            for (int i = 0; i < this.vm.PhotoList.Count; i++)
            {
                var photo = this.vm.PhotoList[i];
                if (photo == null || photo.Source == null || string.IsNullOrWhiteSpace(photo.Source.FileName))
                    continue;
                images.Add(new CanvasRecoveryImage
                {
                    LayerVisible = photo.Visibility == Visibility.Visible,
                    SourceName = photo.Source.FileName
                });
            }
            return images;
        }
#endif

        /// <summary>
        /// The order matters. Data is loaded before the view is put back, and painting is turned
        /// on after that. The screen goes on writing the draft it was restored from: its session
        /// starts from the draft (now, or when the screen loads), and the draft is captured again.
        /// </summary>
        public void RestoreRecoveryDraft(CanvasRecoveryDraft draft)
        {
            this.PenBT.IsChecked = true;
            this.restoredDraft = draft;
            this.recoveryDraftId = draft.DraftId;
            this.vm.Fomart(new List<DataInfo> { new DataInfo { DataContent = draft.CanvasData } });
            this.vm.PanelSetting = draft.PanelSetting;
            this.RestoreCanvasAtSavedViewport(draft);
            // Turns painting back on once data and viewport are in place.
            this.view.isPainting = true;
            this.vm.RefreshView();
            if (this.recoverySession != null)
                this.recoverySession.InitializeRestored(draft);
            this.CaptureRecoveryDraft();
            if (this.vm.EditedCommand != null)
                this.vm.EditedCommand.IsReadCommandEnabled = false;
        }

        /// <summary>
        /// Puts back the draft's scale and scroll offsets: now, and again once layout has sized the
        /// canvas (that pass takes a fresh capture). A draft without a view changes nothing.
        /// </summary>
        private bool RestoreCanvasAtSavedViewport(CanvasRecoveryDraft draft)
        {
            if (this.view == null || !draft.HasViewportState)
                return false;
            Action restoreViewport = delegate
            {
                if (draft.ShowPercentage > 0)
                    this.vm.Scale = draft.ShowPercentage;
                this.outside.ScrollToHorizontalOffset(draft.OffsetX);
                this.outside.ScrollToVerticalOffset(draft.OffsetY);
            };
            restoreViewport();
            this.Dispatcher.BeginInvoke(new Action(delegate
            {
                restoreViewport();
                this.CaptureRecoveryDraft();
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            return true;
        }

        /// <summary>
        /// Returns true when the close may go ahead. Calls from other threads are run synchronously
        /// on the UI thread. When nothing is being worked on, closing is allowed at once.
        /// </summary>
        public bool ConfirmCloseWithRecovery()
        {
            if (!this.Dispatcher.CheckAccess())
                return this.Dispatcher.Invoke(new Func<bool>(this.ConfirmCloseWithRecovery));
            if (!this.IsWork) return true;
            if (this.recoverySession != null)
            {
                var draft = this.BuildRecoveryDraft();
                // If the session accepts a final capture, the close goes ahead without asking the
                // user.
                if (draft != null && this.recoverySession.TryCaptureFinal(draft))
                    return true;
            }
            // Takes one more capture before the dialog, so a draft exists even if the app ends
            // while the prompt is open.
            CaptureRecoveryDraft();
            MessageBoxResult result = MessageBoxResult.Cancel;
            if (this.vm != null)
            {
                result = this.vm.ShowCloseRecoveryDialog();
                // Choosing Yes starts a save. A null result from IsSave3, or a save that did not
                // succeed, returns false and keeps the window open.
                if (result == MessageBoxResult.Yes)
                {
                    if (this.vm.IsSave3() == null)
                        return false;
                    if (!this.vm.IsSaveSuccessfulAfterPrompt)
                        return false;
                }
            }
            // Any other answer, including the default Cancel when there is no view model, clears
            // the session and allows the close.
            if (this.recoverySession != null)
                this.recoverySession.Commit(this.BuildRecoveryDraft());
            return true;
        }

        /// <summary>
        /// Routes the dependency-property callback to the instance overload.
        /// </summary>
        private static void OnIsWorkChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DesignUserCtrl)d).OnIsWorkChange(e);
        }
        private void OnIsWorkChange(DependencyPropertyChangedEventArgs e)
        {

        }

        private void MenuItem_MouseEnter(object sender, MouseEventArgs e)
        {
        }
        private void MenuItem_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Collapses the OverflowGrid part of the toolbar template, so no overflow area is shown.
        /// </summary>
        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;
            var panel = toolBar.Template.FindName("OverflowGrid", toolBar) as Grid;
            if (panel != null)
            {
                panel.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// The first DataInfo sets the canvas size, in units of 0.01 mm (Info_Width and
        /// Info_Length in mm divided by 0.01 and truncated), with the longer side always as width.
        /// Example: width 3 and length 5 give 300×500, so ChangeSize gets 500×300; sizes of 0 leave
        /// it to the outlines. Nothing happens for an empty list.
        /// </summary>
        public void ShowViewByDatas(List<DataInfo> datas)
        {
            if (datas.Count > 0)
            {
                System.Drawing.Size newSize = new System.Drawing.Size(
                    (int)(datas[0].Info_Width / 0.01f),
                    (int)(datas[0].Info_Length / 0.01f));
                if (newSize.Width >= newSize.Height)
                {
                    this.ChangeSize(newSize);
                }
                else
                {
                    this.ChangeSize(new System.Drawing.Size(newSize.Height, newSize.Width));
                }
                // If loading fails, a message is shown and the recent-file list and commands are
                // left unchanged.
                if (this.vm.LoadDataByCar(datas) == false)
                {
                    MessageBox.Show(LangRD.R_CanvasView("canvasview37"));//"导入文件无效";
                }
                else
                {
                    string newName = this.vm.EditedCommand.FileName;
                    bool known = false;
                    if (VMSettingInfo.vinfo.RecentFileList == null)
                        VMSettingInfo.vinfo.RecentFileList = new System.Collections.ObjectModel.ObservableCollection<string>();
                    // Walks a snapshot, so entries can be removed while iterating. Missing files
                    // are dropped ("<folder>?name" entries name a pattern, not a file). The walk
                    // stops at the first entry containing "?" plus the new name. A name not in the
                    // list goes to its front as "<folder>?name", the list keeps eight entries, and
                    // the settings are written.
                    foreach (string file in VMSettingInfo.vinfo.RecentFileList.ToList())
                    {
                        if (!file.StartsWith("<") && File.Exists(file) == false) { VMSettingInfo.vinfo.RecentFileList.Remove(file); continue; }
                        if (file.IndexOf("?" + newName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            known = true;
                            break;
                        }
                    }
                    if (!known)
                    {
                        VMSettingInfo.vinfo.RecentFileList.Insert(0,
                           @"<" + VMSettingInfo.vinfo.CFolderPath + @">?" + newName);
                        while (VMSettingInfo.vinfo.RecentFileList.Count > 8)
                            VMSettingInfo.vinfo.RecentFileList.RemoveAt(8);
                        VMSettingVehicleInfo.writeFile();
                    }
                    // Names that isSE5 accepts are removed from the recent list again in their
                    // "<folder>?name" form.
                    if (SeparateFileName.isSE5(newName))
                        VMSettingInfo.vinfo.RecentFileList.Remove(@"<" + VMSettingInfo.vinfo.CFolderPath + @">?" + newName);
                    this.vm.Editedif();
                    this.vm.EditArta().Execute(null);

                    // The edited command runs automatically only when the setting holds the exact
                    // string "true".
                    if (VMSettingInfo.vinfo.IsCommandAuto == "true")
                    {
                        this.vm.EditedCommand.ExeCute();
                    }
                }
            }
        }

        private void DeleteBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DeleteCommand.ExeCute();
        }

        private void DeleteAllBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DeleteAllCommand.ExeCute();
        }

        private void CopyBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.CopyCommand.ExeCute();
        }

        private void PasteBT_Click(object sender, RoutedEventArgs e)
        {
            // An empty copy list shows a message instead of running the paste command.
            if (this.vm.CopyList.Count == 0) { MessageBox.Show(LangRD.R_CanvasView("canvasview38")); return; }//"无可粘帖内容";
            this.vm.PasteEditControlCommand.ExeCute();
        }

        private void DrawRectBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawRectCommand.ExeCute();
        }

        private void DrawElliBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawElliCommand.ExeCute();
        }

        private void DrawTriangleBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawTriangleCommand.ExeCute();
        }

        private void DrawE5BT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawE5Command.ExeCute();
        }

        private void DrawE6BT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawE6Command.ExeCute();
        }

        private void CutBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.CutCommand.ExeCute();
        }

        
        private void CuttingLine_Click(object sender, RoutedEventArgs e)
        {
            this.vm.CuttingLineCommand.ExeCute();
        }

        private void DrawLineBTOK_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawLineCommand.ExeCuteOK();
        }

        private void DrawLineBTCancel_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawLineCommand.ExeCuteCancel();
        }

        private void DrawLineBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawLineCommand.ExeCute();
        }

        private void DrawRuler_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawRulerCommand.ExeCute();
        }

        /// <summary>
        /// Flips the shared IsPolyline setting between two localized strings and stamps SEditTime.
        /// It then picks the edit mode from the new value. BezierBT_Click flips the same setting,
        /// so the two buttons change each other's next result.
        /// </summary>
        private void SEditBT_Click(object sender, RoutedEventArgs e)
        {
            VMSettingInfo.vinfo.IsPolyline = VMSettingInfo.vinfo.IsPolyline == LangRD.R_CanvasView("canvasview39") ? LangRD.R_CanvasView("canvasview40") : LangRD.R_CanvasView("canvasview39");//"折线": "直线";
            if (this.vm.EditedCommand != null)
            {
                this.vm.EditedCommand.SEditTime = DateTime.Now;
            }
            seditbt();
        }

        private void seditbt()
        {
            // Any value other than the canvasview39 string selects SEditMode. That string selects
            // DefaultMode.
            if (VMSettingInfo.vinfo.IsPolyline != LangRD.R_CanvasView("canvasview39"))
            {
                this.vm.ConvertMode(MouseEditMode.SEditMode);
            }
            else
            {
                this.vm.ConvertMode(MouseEditMode.DefaultMode);
            }


        }

        private void CutLineBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.CutLineCommand.ExeCute();
        }

        private void NormalBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.NormalCommand.ExeCute();
        }

        /// <summary>
        /// Refreshes every GroupImageControl child of the view with its own CImage, passing false.
        /// Other children are skipped.
        /// </summary>
        private void ShadowBT_Click(object sender, RoutedEventArgs e)
        {
#if FOREIGN // photo-layer controls of another product (GroupImageControl); vm.Image is the picture here
            var c = this.view.Children as UIElementCollection;
            for (int i = 0; i < c.Count; i++)
            {
                var uc = c[i];
                if (uc is GroupImageControl)
                {
                    this.Refresh(((GroupImageControl)uc).CImage, false);
                }
            }
#endif
        }
        private void ShadowDeleteBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.ImageDelete();
        }
        private void BezierBT_Click(object sender, RoutedEventArgs e)
        {
            VMSettingInfo.vinfo.IsPolyline = VMSettingInfo.vinfo.IsPolyline == LangRD.R_CanvasView("canvasview39") ? LangRD.R_CanvasView("canvasview40") : LangRD.R_CanvasView("canvasview39");//"折线": "直线";
            if (this.vm.EditedCommand != null)
            {
                this.vm.EditedCommand.SEditTime = DateTime.Now;
            }
            BezierBt();
        }

        private void BezierBt()
        {
            // Uses the same rule as seditbt. A value other than the canvasview39 string selects
            // EBezierMode, otherwise QBezierMode.
            if (VMSettingInfo.vinfo.IsPolyline != LangRD.R_CanvasView("canvasview39"))
            {
                this.vm.ConvertMode(MouseEditMode.EBezierMode);//多点
            }
            else
            {
                this.vm.ConvertMode(MouseEditMode.QBezierMode);//直线
            }

        }

        /// <summary>
        /// Disables the read flag on the play command before running it, then asks for a redraw.
        /// </summary>
        private void PrintBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.PlayCommand.IsReadCommandEnabled = false;
            this.vm.PlayCommand.ExeCute();
            this.InvalidateVisual();
        }

        private void DrawTextBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.DrawTextCommand.ExeCute();
        }

        /// <summary>
        /// Adds the arc shape the arc dialog sets up.
        /// </summary>
        private void AddBt_Click(object sender, RoutedEventArgs e)
        {
            var win = new SettingArcWin { Owner = Window.GetWindow(this) };
            var arc = (SettingArcViewModel)win.DataContext;
            arc.Radius = Math.Round(this.vm.ToUnit(arc.Radius), 2);
            if (win.ShowDialog() == true)
                this.vm.AddArc(arc.TypeSelected.Value, this.vm.FromUnit(arc.Radius), arc.Segments);
        }

        private void escMouseBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.escMouseCommand.ExeCute();
        }

        /// <summary>
        /// Reads the mode in two steps. ModeList[0].Index picks an entry of ModeList, and that
        /// entry's Index is the mode value. The same value builds a current action when none
        /// exists.
        /// </summary>
        private void ExpBT_Click(object sender, RoutedEventArgs e)
        {
#if FOREIGN // another product's tool groups (SelectMode, GroupItem, ModeList) and the shade lines
           // and cutting graph its select action prepares; FromOne_Click does nothing here
            SelectMode mode = (SelectMode)((GroupItem)VMSettingInfo.vinfo.ModeList[((GroupItem)VMSettingInfo.vinfo.ModeList[0]).Index]).Index;
            if (mode == SelectMode.Select) FromOne_Click(null, null);
            var index = ((GroupItem)VMSettingInfo.vinfo.ModeList[((GroupItem)VMSettingInfo.vinfo.ModeList[0]).Index]).Index;
            if (vm.CurAction == null)
            {
                vm.CurAction = this.vm.CommonAction(vm.EditedLayer, (MouseEditMode)index, VMSettingInfo.vinfo);
            }

            // For a SelectAction that is not isUnseal, the selected graph is split into line
            // groups. Each group with a non-zero isknow gets a shade command, with isShade true
            // when the detected shade line does not start at 0. Then the base polygon gets NId 0
            // and an origin point, and the cutting graph is written into vm.control.
            if (vm.CurAction is SelectAction && !(vm.CurAction as SelectAction).isUnseal)
            {
                List<LineGroup> linegroup = (List<LineGroup>)GroupManager.SplitLine(this.vm.ControlSelect.GetGraph(false).ToList());
                foreach (var item in linegroup)
                {
                    if (item.isknow!=0)
                    {
                        KPolygon shadepoint = new KPolygon();
                        Shade shade = (this.vm.CurAction as SelectAction).CheckShade(item.points, out shadepoint);//得到起点在哪一边
                        this.vm.CurAction.isShade = shade.Line.start == 0 ? false : true;
                        this.vm.CurAction.CreateShadeCommand(this.vm.CurAction.isShade, shadepoint);
                    }
                }
                ((KPolygon)this.vm.CurAction.EditControl.BasePolygon).NId = 0;
                ((KPolygon)this.vm.CurAction.EditControl.BasePolygon).AddAction(new KPoint(0, 0, 00));
                ((SelectAction)this.vm.CurAction).CreateCuttingGraph(ref vm.control);
            }
#endif

            // The cutting command always runs with its read flag off, whatever happened above.
            this.vm.CuttingCommand.IsReadCommandEnabled = false;
            this.vm.CuttingCommand.ExeCute();
        }

        /// <summary>
        /// Same mode lookup and cutting run as ExpBT_Click, but without the shade and cutting-graph
        /// preparation.
        /// </summary>
        private void ExpBT_ClickBack(object sender, RoutedEventArgs e)
        {
#if FOREIGN // the tool groups as in ExpBT_Click
            SelectMode mode = (SelectMode)((GroupItem)VMSettingInfo.vinfo.ModeList[((GroupItem)VMSettingInfo.vinfo.ModeList[0]).Index]).Index;
            if (mode == SelectMode.Select) FromOne_Click(null, null);
#endif
            this.vm.CuttingCommand.IsReadCommandEnabled = false;
            this.vm.CuttingCommand.ExeCute();
        }

        private void expbtCenter(double moveval, List<PList<KPoint>> linelist)
        {
        }

#if FOREIGN // outline helpers over another product's polygon library (Geometry, MultipleBasePolygon,
           // NCut/ClientLines, VehicleInfo.CarInfoEx); PathExtensions does these operations here
        /// <summary>
        /// Returns the index of the first point where the running path length reaches vl, or 0 if
        /// it never does. Example: points 10 apart with vl 25 give running lengths 0, 10, 20 and
        /// 30, so the result is 3. When vl is 0, the result is 0 at once.
        /// </summary>
        private int expbt(PList<KPoint> kPoints, double vl)
        {
            double tempD = 0;
            bool h = vl >= 0;
            for (int pindex = 0; pindex < kPoints.Count; pindex++)
            {
                // A non-negative vl is matched with >= and a negative one with <=. The running
                // length never goes below 0.
                if (h)
                {
                    if (tempD >= vl) { return pindex; }
                }
                else
                {
                    if (tempD <= vl) { return pindex; }
                }
                if (pindex < kPoints.Count - 1)
                {
                    tempD += Geometry.pointsDistance(kPoints[pindex], kPoints[pindex + 1]);
                }
            }
            return 0;
        }
#endif

        private void UndoBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.UndoCommand.ExeCute();
        }

        private void RedoBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.RedoCommand.ExeCute();
        }

        private void GroupBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.GroupCommand.ExeCute();
        }

        private void UnGroupBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.UnGroupCommand.ExeCute();
        }

        private void MergeGroupBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.MergeGroupCommand.ExeCute();
        }

        private void FromOne_Click(object sender, RoutedEventArgs e)
        {
        }

        private void LastOne_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Exclusive_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Unsealed_Click(object sender, RoutedEventArgs e)
        {
        }

        private void PageBT_Click(object sender, RoutedEventArgs e)
        {
        }

        private void MirroringBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.MirroringXCommand.ExeCute();
        }

        private void MirroringYBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.MirroringYCommand.ExeCute();
        }

        private void MoveLeftButtomBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.MoveLeftButtomCommand.ExeCute();
        }

        /// <summary>
        /// Sets the selection's width and height in the rectangle-size dialog.
        /// </summary>
        private void zoomBT_Click(object sender, RoutedEventArgs e)
        {
            var sel = this.vm.Selected;
            if (sel.Count == 0) return;
            var win = new SettingRectSize { Owner = Window.GetWindow(this) };
            var size = (SettingRectSizeViewModel)win.DataContext;
            size.Unit = this.vm.UnitName;
            size.ReloadWidth = Math.Round(this.vm.ToUnit(sel.Max(p => p.Right) - sel.Min(p => p.X)), 2);
            size.ReloadHeight = Math.Round(this.vm.ToUnit(sel.Max(p => p.Bottom) - sel.Min(p => p.Y)), 2);
            size.ReloadDataCmd.Execute(null);
            if (win.ShowDialog() == true)
                this.vm.ResizeSelection(this.vm.FromUnit(size.GetWidth()), this.vm.FromUnit(size.GetHeight()));
        }

        private void IntersectBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.IntersectCommand.ExeCute();
        }

        private void UnionBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.UnionCommand.ExeCute();
        }

        private void ExcludeBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.ExcludeCommand.ExeCute();
        }

        private void Exclude2BT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.ExcludeCommand.Console(true);
        }

        private void XorBT_Click(object sender, RoutedEventArgs e)
        {
            this.vm.XorCommand.ExeCute();
        }

        private void PolygonClose_Click(object sender, RoutedEventArgs e)
        {
            this.vm.PolygonClose.Console(null);
        }

        /// <summary>
        /// Equal-distance copy or move of the selection (ExpandForm), through radius compensation.
        /// </summary>
        private void RadiusCompensation_Click(object sender, RoutedEventArgs e)
        {
            if (this.vm.Selected.Count == 0) return;
            var win = new ExpandForm { Owner = Window.GetWindow(this), InchEnable = this.vm.InchEnable, ExpVal = this.expandValue };
            if (win.ShowDialog() != true) return;
            this.expandValue = win.ExpVal;
            var join = win.ExpandType == 1 ? JoinType.Miter : win.ExpandType == 2 ? JoinType.Square : JoinType.Round;
            this.vm.Offset(win.ExpVal, join, win.IsCopy);
        }
        /// <summary>
        /// 等距复制/平移的距离（毫米），下次打开时预设
        /// </summary>
        private double expandValue = 2;

#if FOREIGN // outline operations over another product's polygon library (MultipleBasePolygon,
           // Geometry, NCut/ClientLines, VehicleInfo.CarInfoEx); PathExtensions does them here

        /// <summary>
        /// Takes only polygons that are not cuts, and needs at least two. Each path is closed by
        /// appending its first point before PolygonHelper runs. The closing point is then dropped
        /// from each result. Results are written back by position, so the output must keep the
        /// input's polygon and path counts.
        /// </summary>
        private void Union()
        {
            var polyList = this.vm.CopyList.Where(a => false == a.NCut.isCut).ToList();
            if (polyList.Count > 1)
            {
                var ls = polyList.Select(a => a.ClientLines.ToList()).ToList();
                var capList = new List<List<PList<KPoint>>>();
                for (int i = 0; i < ls.Count; i++)
                {
                    capList.Add(ls[i].Select(a => { a.Add(a[0]); return a; }).ToList());
                }
                // The cut direction for all inputs comes from the first polygon's Cir.
                var os = PolygonHelper.MultiLightningCutDirect(capList, Geometry.GetCutDirect(polyList[0].Cir));
                for (int i = 0; i < os.Count; i++)
                {
                    for (int j = 0; j < os[i].Count; j++)
                    {
                        os[i][j].RemoveAt(os[i][j].Count - 1);
                        ls[i][j] = os[i][j];
                    }
                }
                // The index-th non-cut item in CopyList gets the index-th processed path set, the
                // same order the filter produced.
                int index = 0;
                foreach (var item in this.vm.CopyList)
                {
                    if (item.NCut.isCut == false)
                    {
                        item.ClientLines = ls[index++];
                    }
                }
            }
        }

        /// <summary>
        /// Builds point lists for every polygon in CopyList and removes consecutive duplicate
        /// points. It then intersects the full set with everything except the first polygon. Both
        /// cut directions come from moduleItem.Cir, so moduleItem must be set.
        /// </summary>
        private void Intersect()
        {
            var vs = this.vm.CopyList.ToList();
            var lastPoints = vs.Select(a => a.GetPointList(false, 2)).ToList();
            // 去重
            List<List<PList<KPoint>>> otherPoints = new();
            for (int m = 0; m < lastPoints.Count; m++)
            {
                otherPoints.Add(new List<PList<KPoint>>());
                var b = lastPoints[m];
                for (int n = 0; n < b.Count; n++)
                {
                    var Re = new PList<KPoint>();
                    var a = b[n];
                    for (var indexp = 0; indexp < a.Count; indexp++)
                    {
                        if (indexp != 0 && a[indexp].Equals(a[indexp - 1]) == true)
                            continue;
                        Re.Add(a[indexp]);
                    }
                    otherPoints[m].Add(Re);
                }
            }
            lastPoints = otherPoints;
            otherPoints = lastPoints.ToList();
            // Fewer than two polygons leaves nothing to intersect.
            if (otherPoints.Count < 2)
                return;
            otherPoints.RemoveAt(0);
            var capList = new PolygonHelper.MultipleBasePolygon(lastPoints);
            var points = capList.And(otherPoints, Geometry.GetCutDirect(this.moduleItem.Cir), Geometry.GetCutDirect(this.moduleItem.Cir));

            if (points != null && points.Length > 0)
            {
                var isPanItem = false;
                // A single resulting region is passed to CutVoronoiAction.CutSpotPolyRect.
                if (points.Length == 1)
                {
                    CutVoronoiAction.CutSpotPolyRect(points);
                }
                for (int i = 0; i < points.Length; i++)
                {
                    isPanItem = true;
                }

                if (isPanItem == false)
                {
                    MessageBox.Show(LangRD.R_CanvasView("canvasview83"));//"未选中任一图元";
                }
            }
        }

        /// <summary>
        /// When StllMixture is true, cut polygons are left out. A polygon with more than one client
        /// line stops the operation with a message. Only each polygon's first path is used, and the
        /// second one is subtracted from the base built from all of them.
        /// </summary>
        private void Exclude()
        {
            var polyList = SeparateFileName.StllMixture() ? this.vm.CopyList.Where(a => false == a.NCut.isCut).ToList() : this.vm.CopyList.ToList();
            var lastPoints = polyList.Select(a => a.GetPointList(false, 2)).ToList();
            if (polyList.Exists(a => a.ClientLines.Count > 1))
            {
                MessageBox.Show(LangRD.R_CanvasView("canvasview84"));//"不支持已封闭的复合图形";
                return;
            }
            var lastPoints2 = lastPoints.Select(a => a[0]).ToList();
            if (lastPoints.Count < 2)
                return;

            PolygonHelper.MultipleBasePolygon capList = new PolygonHelper.MultipleBasePolygon(lastPoints2);
            // The subject's cut direction comes from the first polygon's Cir, and the clip's from
            // moduleItem.Cir.
            var points = capList.Sub(new List<PList<KPoint>>() { lastPoints2[1] }, Geometry.GetCutDirect(polyList[0].Cir), Geometry.GetCutDirect(this.moduleItem.Cir));

            if (points != null)
            {
                for (int i = 0; i < points.Length; i++)
                {
                    // Each result becomes a new KPolygon on the layer of its first point. It is
                    // added to the view model, drawn in the view, and then grouped.
                    var item = points[i].Select(a => a.Select(p => p.KPoint).ToList()).ToList();//点的集合
                    KPolygon ss = new KPolygon(item);
                    ss.NLayerIndex = ss[0][0].Layer;

                    this.vm.AddPolyControl(ss);
                    this.view.GroupAddGraph(ss, false);
                    this.vm.GroupCommand.ExeCute();
                }
            }
        }

        /// <summary>
        /// True when some graph's bounding box lies strictly inside another graph's box on all four
        /// sides, and some point of that outer graph passes PointContains against the inner graph.
        /// Edges are rounded to 4 decimals, so tiny float differences do not decide containment.
        /// </summary>
        private bool IsIntersect(PList<KPolygon> graphs)
        {
            for (int i = 0; i < graphs.Count; i++)
            {
                var graph = graphs[i];
                var left = Math.Round(graph.Rect.Left, 4);
                var right = Math.Round(graph.Rect.Right, 4);
                var top = Math.Round(graph.Rect.Top, 4);
                var bottom = Math.Round(graph.Rect.Bottom, 4);
                if (graphs.Exists(g =>
                    {
                        if (graph == g)
                            return false;
                        if (!(Math.Round(g.Rect.Left, 4) < left && right < Math.Round(g.Rect.Right, 4)
                        && Math.Round(g.Rect.Top, 4) < top && bottom < Math.Round(g.Rect.Bottom, 4)))
                        {
                            return false;
                        }
                        return g.Exists(it => PointContains(it, graph));
                    }))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks at each segment between consecutive points. Vertical segments are skipped, and so
        /// are segments whose x range, rounded to 4 decimals, does not cover the point. It returns
        /// true at the first non-horizontal segment where AboveTheLine reports false.
        /// </summary>
        private bool PointContains(KPoint point, PList<KPoint> graphs)
        {
            for(int i=0;i<graphs.Count-1;i++)
            {
                var graph = graphs[i];
                var nextGraph = graphs[i + 1];

                var left = Math.Round(graph.X, 4);
                var right = Math.Round(nextGraph.X, 4);
                if (left == right || Math.Round(point.X, 4) < Math.Min(left, right) ||
                    Math.Round(point.X, 4) > Math.Max(left, right))
                    continue;
                var top = Math.Round(graph.Y, 4);
                var bottom = Math.Round(nextGraph.Y, 4);
                if (top != bottom && Geometry.AboveTheLine(nextGraph.X, nextGraph.Y, graph.X, graph.Y, point.X, point.Y) == false)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sorts the paths into buckets. A path joins the first bucket for which
        /// IsPathContainedByPoints holds against the OR of that bucket's paths, with all but the
        /// first inflated by 0.1. Otherwise it opens a new bucket. Sorting stops once two buckets
        /// exist, and the result is whether exactly two exist.
        /// </summary>
        private bool HasIntersecting(List<PathsD> polygons)
        {
            List<List<PathsD>> limitPlolygons = new List<List<PathsD>>();
            limitPlolygons.Add(new List<PathsD>());
            var limitNums = 2;
            foreach (var item in polygons)
            {
                if (limitPlolygons.Count < limitNums)
                {
                    var result = -1;
                    List<PathsD> results = new List<PathsD>();
                    //结果变多的循环
                    for (int j = 0; j < limitPlolygons.Count; j++)
                    {
                        var capList = new PolygonHelper.MultipleBasePolygon(limitPlolygons[j].First());
                        //判空
                        var points = capList.UnSafeOr(limitPlolygons[j].Skip(1).Select(a =>new PathsD(ClipperHelper.InflatePaths(a, 0.1, JoinType.Round, EndType.Polygon))).ToList(), null, null);
                        if (IsPathContainedByPoints(item, points))
                        {
                            result = j;
                            break;
                        }
                    }
                    if (result == -1)
                    {
                        limitPlolygons.Add(new List<PathsD> { item });
                        continue;
                    }
                    limitPlolygons[result].Add(new PathsD(item));
                }
                else
                    break;
            }
            return limitPlolygons.Count == limitNums;
        }
        /// <summary>
        /// Returns false when HasIntersecting reports no split. Otherwise it intersects subject
        /// with clip and is true only if every subject path appears in the first result.
        /// </summary>
        private bool IsPathContainedByPoints(PathsD subject, PathsD clip)
        {
            if (!HasIntersecting(new List<PathsD> { subject, clip }))
            {
                return false;
            }
            var capList = new PolygonHelper.MultipleBasePolygon(clip);
            var points = ((PolygonHelper.Polygon)capList.FuncParams).And(subject)[0];

            return subject.All(a => points.Contains(a));
        }

        /// <summary>
        /// The polygon argument is ignored. The result is the clip area of moduleItem, which must
        /// be a VehicleInfo.CarInfoEx.
        /// </summary>
        private double IsMinArea(KPolygon polygon)
        {
            return (this.moduleItem as VehicleInfo.CarInfoEx).GetClipArea();
        }
        /// <summary>
        /// Any polygon passes when there is no CarInfoEx module. Otherwise its area must be at
        /// least limitArea.
        /// </summary>
        private bool IsAreaLimit(KPolygon polygon,double limitArea)
        {
            if (this.moduleItem == null || this.moduleItem is not VehicleInfo.CarInfoEx)
            {
                return true;
            }
            return polygon.GetArea() >= limitArea;
        }

        /// <summary>
        /// False without a CarInfoEx module. Otherwise it returns the module's IsClosed flag, not a
        /// property of the polygon.
        /// </summary>
        private bool IsClosed(KPolygon polygon)
        {
            if (this.moduleItem == null || this.moduleItem is not VehicleInfo.CarInfoEx)
            {
                return false;
            }
            return this.moduleItem.IsClosed == true;
        }
#endif

        /// <summary>
        /// After opening, the view's Children is swapped for an empty collection while the
        /// Y-mirroring action runs to completion on the controls. The original children are then
        /// put back, so anything the action added to Children is dropped.
        /// </summary>
#if FOREIGN // mode actions of another design (IEndAction, BuildMode, a swappable Children);
           // OpenNewCar and MirroringYCommand do this here
        public void OpenNewCarback(List<DataInfo> dataList)
        {
            OpenNewCar(dataList);
            var tempv = this.view.Children;
            var clist = new UIElementCollection(this.view, this.view);
            this.view.Children = clist;
            IEndAction emaction = MouseEditMode.MirroringYMode.BuildMode(this.vm.EditedLayer, this.vm.Controls);
            this.view.EditAction = emaction;
            emaction.Result();
            emaction.ActionFinished();
            this.view.Children = tempv;
        }
#endif
        /// <summary>
        /// Reports the view's painting flag. OpenNewCar keeps it false while data is formatted and
        /// leaves it false when the data is rejected.
        /// </summary>
        public bool isEdit
        {
            get
            {
                return this.view.isPainting;
            }
        }
        /// <summary>
        /// Painting is off while the data is formatted. With no canvas layers, a message is shown
        /// and painting stays off. Otherwise size, zoom, scroll offsets, the first user view and
        /// the memory data of the first DataInfo are copied into the shared settings, and then
        /// painting is turned back on.
        /// </summary>
        public void OpenNewCar(List<DataInfo> dataList)
        {
            this.view.isPainting = false;
            this.vm.Fomart(dataList);
            if (this.vm.CanvasLaversNum == 0)
            {
                System.Windows.MessageBox.Show(LangRD.R_CanvasView("canvasview85"));//"非有效解析文件";
                return;
            }
            VMSettingInfo.vinfo.CarSize = this.vm.Size;
            VMSettingInfo.vinfo.Zoom = this.vm.Scale;
            VMSettingInfo.vinfo.UserHScrollOffset = this.vm.HScrollOffset;
            VMSettingInfo.vinfo.UserVScrollOffset = this.vm.VScrollOffset;
            VMSettingInfo.vinfo.UserViews[0] = this.vm.getView().Views;
            VMSettingInfo.vinfo.vCarViews = dataList[0].Info_GDataMemoryU;
            VMSettingInfo.vinfo.xCarViews = dataList[0].Info_XDataMemoryU;
            this.view.isPainting = true;
            this.XuNiBox.Text = "0";
        }

        /// <summary>
        /// Prints on a cutter chosen in the print window.
        /// </summary>
        private void PrintBT2_Click(object sender, RoutedEventArgs e)
        {
            this.vm.PlayCommand.ExeCute();
        }

        /// <summary>
        /// A left press on the canvas goes to the tool in use (presses on the edit frame's handles
        /// stay with the frame); the canvas keeps the mouse while a drag lasts, and the move-unit
        /// box takes the keys, so the arrows nudge the selection.
        /// </summary>
        private void viewbord_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left || this.editRect.IsAncestorOf(e.OriginalSource as DependencyObject))
                return;
            this.vm.MouseDown(e.GetPosition(this.view), e.ClickCount, Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift));
            if (this.vm.Dragging) this.view.CaptureMouse();
            Keyboard.Focus(this.txtUnit);
            e.Handled = true;
        }

        private void outsidewrapper_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.vm.MouseMove(e.GetPosition(this.view));
        }

        private void outside_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left) return;
            this.vm.MouseUp(e.GetPosition(this.view));
            if (Mouse.Captured != null) Mouse.Capture(null);
            this.vm.HScrollOffset = this.outside.HorizontalOffset;
            this.vm.VScrollOffset = this.outside.VerticalOffset;
        }

        /// <summary>
        /// Ctrl and the wheel zoom the canvas; the wheel alone scrolls it.
        /// </summary>
        private void outside_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == 0) return;
            this.vm.MouseWheel(e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// Sets the panel (the drawing area) in the panel dialog.
        /// </summary>
        private void SettingPanel_Click(object sender, RoutedEventArgs e)
        {
            var win = new SettingPanelWin { Owner = Window.GetWindow(this) };
            var panel = (SettingPanelViewModel)win.DataContext;
            panel.Unit = this.vm.UnitName;
            panel.MaxWidth = Math.Round(this.vm.ToUnit(DesignViewModel.MaxPanel), 2);
            panel.MaxHeigh = panel.MaxWidth;
            panel.SetValue(this.vm.ToUnit(this.vm.PanelWidth), this.vm.ToUnit(this.vm.PanelHeight));
            if (win.ShowDialog() == true)
                this.vm.SetPanel(this.vm.FromUnit(panel.GetWidth()), this.vm.FromUnit(panel.GetHeight()));
        }

        /// <summary>
        /// Enter applies the zoom typed in the zoom box.
        /// </summary>
        private void ZComboBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                this.vm.ApplyZoomText(((ComboBox)sender).Text);
        }

        private void UserControl_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Keyboard.Focus(this.txtUnit);
        }

        /// <summary>
        /// In the move-unit box the arrows nudge the selection a unit and Enter opens the move-unit
        /// dialog.
        /// </summary>
        private void txtUnit_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            int x = e.Key == Key.Left ? -1 : e.Key == Key.Right ? 1 : 0, y = e.Key == Key.Down ? -1 : e.Key == Key.Up ? 1 : 0;
            if (x != 0 || y != 0)
            {
                this.vm.NudgeSelection(x, y);
                e.Handled = true;
            }
            else if (e.Key == Key.Enter)
            {
                var win = new SettingMoveUnitWin(Math.Round(this.vm.ToUnit(this.vm.MoveUnit), 2).ToString()) { Owner = Window.GetWindow(this) };
                if (win.ShowDialog() != true) return;
                this.vm.MoveUnit = this.vm.FromUnit(win.MoveUnit);
                this.txtUnit.Text = win.MoveUnit.ToString();
            }
        }

        /// <summary>
        /// The panel size in 0.01 mm.
        /// </summary>
        private void ChangeSize(System.Drawing.Size size)
        {
            this.vm.ChangeSize(size);
        }

        private void btnCarModelInfo_Click(object sender, RoutedEventArgs e)
        {
            // The dialog shows a VisualBrush of the first child of sizeview at the view's current
            // size, cast to int.
            View2DCarInfo2 tf = new View2DCarInfo2(new VisualBrush(this.sizeview.GetChild(0) as DockPanel), (int)this.view.Width, (int)this.view.Height);
            tf.ShowDialog();
        }

        /// <summary>
        /// Without Shift, a click clears the function-area edit controls. Holding either Shift key
        /// keeps them selected.
        /// </summary>
        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                this.vm.EditRect.ClearEditControls_FunctionArea();
        }

        private void ExpBT_Click_1(object sender, RoutedEventArgs e)
        {

        }

        private void btnAutoLayout_Click(object sender, RoutedEventArgs e)
        {
            new AutolayoutWin(this.view, this.vm) { Owner = Window.GetWindow(this) }.ShowDialog();
        }
    }
}
