/*
 * Opens a print preview for a set of cutting files. The constructor builds the view model, fills
 * the controls from the current switch settings, hands the file list to the view model and starts
 * it, then sets the canvas cutting step (the strip step chosen) and redraws. The buttons only forward
 * to the view model's Print, SaveImage and End, so all printing and saving work happens there, on
 * the same canvas this window was given.
 */
using CanvasView.ViewModel;
using Common.UIFrame.Control;
using Common.UIFrame.Flow;
using Common.UIFrame.View;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace CanvasView.Design.View
{
    /// <summary>
    /// SelectPrintWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SelectPrintWindow : BaseWindow
    {
        /// <summary>
        /// Canvas passed in by the caller; its cuttingStep is set here, and it is cleared and
        /// redrawn once the step is known.
        /// </summary>
        internal CanvasEx MainView;
        SelectPrintWindowViewModel ViewModel;
        public SelectPrintWindow(CanvasEx mainview, string sourceId,string sourceNo, int sourceType, List<string> modes, List<string> fileslist,ModuleItemCarInfoEx moduleItem,int printtype=0)
        {
            InitializeComponent();
            MainView = mainview;

            ViewModel = new SelectPrintWindowViewModel();
            ViewModel.SourceId = sourceId;
            ViewModel.SourceNo = sourceNo;
            ViewModel.SourceType = sourceType;
            ViewModel.Car = moduleItem?.Brands;
            // Gives the view model a reference back to this window before the window's DataContext
            // is set to it.
            ViewModel.Mark = this;
            this.DataContext = ViewModel;

            cbxPrint.ItemsSource = modes;
            cbxPrint.SelectedIndex = 0;
            cmbSetpStart.SelectedIndex = 0;
            // Each setting is read by a fresh LoadCurSwitchInfo call. A flag counts as on only for
            // the exact string "Y" (seal line, corner knife) or "1" (return to zero), so any other
            // value, including lowercase, leaves the box unchecked.
            chkseal.IsChecked = Common.UIFrame.Flow.FlowControlCenter.LoadCurSwitchInfo().IsSealLineEnable.Equals("Y");
            txtCloseOffset.Text =  Common.UIFrame.Flow.FlowControlCenter.LoadCurSwitchInfo().SealLineOffset;
         
            chkCorner.IsChecked = Common.UIFrame.Flow.FlowControlCenter.LoadCurSwitchInfo().IsEnableCornerKnife.Equals("Y");
            txtKnifeOffset.Text = Common.UIFrame.Flow.FlowControlCenter.LoadCurSwitchInfo().RoundKnifeOffset;
            txtResX.Text= Common.UIFrame.Flow.FlowControlCenter.LoadCurSwitchInfo().AccuratePosWidth;
            txtResY.Text= Common.UIFrame.Flow.FlowControlCenter.LoadCurSwitchInfo().AccuratePosHeight;
            chkReturnZero.IsChecked = Common.UIFrame.Flow.FlowControlCenter.LoadCurSwitchInfo().IsAutoReturnZeroAfterCutting.Equals("1");

            // Overrides the index 0 set above, so the caller's printtype decides which mode is
            // shown.
            cbxPrint.SelectedIndex = printtype;

            // Files are copied one by one into the view model's collection, then the same list
            // goes to SetPath before Start, so the view model has both before it begins.
            foreach(var item in fileslist)
            {
                ViewModel.Files.Add(item);
            }
            cmbSetp.SelectedIndex = 0;

            ViewModel.SetPath(fileslist);

            ViewModel.Start();

#if FOREIGN // another product's step stores by source type; here the step chosen (cmbSetp) is the canvas's
            // The move-unit source uses a fixed step of 20 and the second step option. Other
            // source types read their current unit from their own store; for example, type 2 takes
            // ParkingCheckStepBLL's unit and selects the third option. Any other type leaves
            // cuttingStep unchanged and the step selection at index 0 from above.
            if (sourceType == ZENRITEC.Common.CommonDef.MOVE_UNIT_SOURCE_SET)
            {
                MainView.cuttingStep = 20;
                cmbSetp.SelectedIndex = 1;
            }
            else
            {
                switch (sourceType)
                {
                    case 0:
                        MainView.cuttingStep = Convert.ToDouble(ZENRITEC.Common.BLL.EngraveCuttingStepBLL.GetCurUnitId());
                        cmbSetp.SelectedIndex = 0;
                        break;
                    case 1:
                        MainView.cuttingStep = Convert.ToDouble(ZENRITEC.Common.BLL.CuttingStepBLL.GetCurUnitId());
                        cmbSetp.SelectedIndex = 1;
                        break;
                    case 2:
                        MainView.cuttingStep = Convert.ToDouble(ZENRITEC.Common.BLL.ParkingCheckStepBLL.GetCurUnitId());
                        cmbSetp.SelectedIndex = 2;
                        break;
                    default:
                        break;
                }
            }
#else
            MainView.cuttingStep = ViewModel.Step;
#endif
             // Clears the canvas and then redraws it, so it reflects the step chosen above.
             MainView.ClearData();
            MainView.DrawAll();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnclose_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.End();
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnprint_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Print();
        }

        private void btnSaveImg_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SaveImage();
        }
    }
}
