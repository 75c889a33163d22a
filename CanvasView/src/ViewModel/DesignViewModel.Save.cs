/*
 * The design screen and my cloud data: SaveCommand (and the close prompt) opens
 * SaveUserDataWin over a SaveUserDataViewModel holding the canvas as pattern text (Base64, as the
 * server keeps designs); a design opened from my data, or saved here before, is updated, any design
 * can be saved as a new one (with the car it came from). CommentCommand and ProposeCommand open
 * CommentWin and ProposeWin over a CommentViewModel aimed at the tab's source: a catalogue file,
 * a print record (which may be marked wrong) or a shared user version. ActionChanged (every edit,
 * undo and redo), ImageChanged and SaveSucceeded let the screen keep its recovery draft.
 */
using Business.Entity;
using Business.Entity.print.Data;
using CanvasView.Design;
using CanvasView.Design.View;
using CanvasView.EditMudle;
using CanvasView.Model;
using Common;
using Common.UIFrame.Flow;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using UserVersion = Business.Entity.UserVersionData.UserVersionData;

namespace CanvasView.ViewModel
{
    public partial class DesignViewModel
    {
        private string savedDataId;
        private VMCommand commentCommand, proposeCommand;

        public event Action<IEditAction> ActionChanged;
        public event Action<KImage> ImageChanged;
        public event EventHandler SaveSucceeded;

        /// <summary>
        /// The tab the screen runs in (its Record is the source row of the pattern).
        /// </summary>
        public ModuleItemCarInfoEx ModuleItem { get; set; }

        /// <summary>
        /// The last save dialog saved the design.
        /// </summary>
        public bool IsSaveSuccessfulAfterPrompt { get; private set; }

        public VMCommand CommentCommand { get { return commentCommand ?? (commentCommand = new VMCommand(o => ShowComment(() => new CommentWin()))); } }

        public VMCommand ProposeCommand { get { return proposeCommand ?? (proposeCommand = new VMCommand(o => ShowComment(() => new ProposeWin()))); } }

        /// <summary>
        /// The panel as "width,height" (mm); setting it sets the panel (never smaller than the
        /// outlines).
        /// </summary>
        public string PanelSetting
        {
            get { return PanelWidth.ToString(CultureInfo.InvariantCulture) + "," + PanelHeight.ToString(CultureInfo.InvariantCulture); }
            set
            {
                var parts = (value ?? "").Split(',');
                double w, h;
                if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out w) && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out h))
                    SetPanel(w, h);
            }
        }

        /// <summary>
        /// The outlines as pattern text (mm), as LoadDataByCar reads it: the name, then a P1 block
        /// an outline, a closed outline ending on its first point again.
        /// </summary>
        public string GetPatternText()
        {
            return SelectPrintWindowViewModel.PatternText(CopyList.Select(p => p.OutlinePoints.Select(v => v.ToPoint())), EditedCommand.FileName ?? "");
        }

        /// <summary>
        /// Asks whether to save before the screen closes.
        /// </summary>
        public MessageBoxResult ShowCloseRecoveryDialog()
        {
            return MessageBox.Show(LangRD.R_CanvasView("canvas_SaveBeforeClose"), EditedCommand.FileName ?? "", MessageBoxButton.YesNo);
        }

        /// <summary>
        /// The save dialog for the canvas: null when it was closed without saving, else whether
        /// the design was saved (SaveSucceeded is raised then).
        /// </summary>
        public bool? IsSave3()
        {
            var save = NewSaveUserData();
            var shown = new SaveUserDataWin { DataContext = save, Owner = Application.Current?.MainWindow }.ShowDialog();
            IsSaveSuccessfulAfterPrompt = shown == true && save.SavedData != null;
            if (!IsSaveSuccessfulAfterPrompt)
                return shown == true ? false : (bool?)null;
            savedDataId = save.SavedData.Id;
            SaveSucceeded?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// The save dialog's view model: name, remark and source of the tab's row, the canvas as
        /// Base64 pattern text, its area (m², the outlines' box) and panel; the design to update
        /// when there is one.
        /// </summary>
        private SaveUserDataViewModel NewSaveUserData()
        {
            var all = CopyList;
            var mine = ModuleItem?.Record as UserDataView;
            var save = new SaveUserDataViewModel(3)
            {
                FileName = mine?.title ?? EditedCommand.FileName ?? ModuleItem?.Title,
                ReMark = mine?.remark,
                Data = Convert.ToBase64String(Encoding.UTF8.GetBytes(GetPatternText())),
                Area = all.Count == 0 ? 0 : (all.Max(p => p.Right) - all.Min(p => p.X)) * (all.Max(p => p.Bottom) - all.Min(p => p.Y)) / 1e6,
                setting = PanelSetting,
                ModuleItem = ModuleItem,
                UserDataId = mine?.id ?? savedDataId
            };
            save.CanRun = save.UserDataId != null;
            switch (ModuleItem?.Record)
            {
                case CarDataView car: save.SourceId = car.SourceId; save.SourceNo = car.SourceNo; save.SourceType = car.SourceType; break;
                case UserDataView data: save.SourceId = data.SourceId; save.SourceNo = data.SourceNo; save.SourceType = data.SourceType; break;
                case PrintLogView print: save.SourceId = print.SourceId; save.SourceNo = print.SourceNo; save.SourceType = print.SourceType; break;
            }
            return save;
        }

        /// <summary>
        /// Opens the comment (or propose) window aimed at the tab's source; a design with none
        /// (my own data, a new drawing) is told so.
        /// </summary>
        private void ShowComment(Func<Common.UIFrame.View.BaseWindow> newWindow)
        {
            var comment = new CommentViewModel { CommentType = 0, Type = 2, Grade = 5, TitleDesc = ModuleItem?.Title };
            switch (ModuleItem?.Record)
            {
                case CarDataView car:
                    comment.ucarid = comment.fileId = car.fileid;
                    comment.modeId = car.modeId;
                    comment.PartInfo = car.PartName;
                    break;
                case PrintLogView print:
                    comment.SourceType = 1;
                    comment.ucarid = comment.printid = print.id;
                    comment.PrintNoList = new List<string> { print.no };
                    comment.PartInfo = print.partname;
                    break;
                case UserVersion version:
                    comment.SourceType = 2;
                    comment.ucarid = version.id;
                    break;
                default:
                    MessageService.Show(LangRD.R_CanvasView("comment_NoTarget"));
                    return;
            }
            var window = newWindow();
            window.DataContext = comment;
            window.Owner = Application.Current?.MainWindow;
            comment.OwnerView = window;
            window.ShowDialog();
        }
    }
}
