/*
 * Holds a panel's size as text for two-way editing, plus maximum sizes and a unit label for the
 * view. SetValue writes numbers into the text properties and GetWidth or GetHeight parse them
 * back, both with the current culture, so text written by SetValue reads back the same way.
 * Confirm closes with OK when both sizes are positive and within MaxWidth and MaxHeigh (a maximum
 * of 0 or less sets no limit).
 */
using Common.UIFrame.View;
using System;
using System.Windows;
using System.Windows.Input;
using static System.Net.Mime.MediaTypeNames;

namespace CanvasView.ViewModel
{
    public class SettingPanelViewModel : ViewModelDefault
    {
        private String panelheigh;
        private String panelwidth;

       

        public string PanelHeigh
        {
            get
            {
                return this.panelheigh;
            }
            set
            { 
                    this.panelheigh = value;
                    this.RaisePropertyChanged<String>(() => PanelHeigh);
               
            }
        }

        public string PanelWidth
        {
            get
            {
                return this.panelwidth;
            }
            set
            {
            
                    this.panelwidth = value;
                    this.RaisePropertyChanged<String>(() => PanelWidth);
              
            }
        }

        private double _maxWidth;
        public double MaxWidth
        {
            get
            {
                return this._maxWidth;
            }
            set
            {
                this._maxWidth = value;
                this.RaisePropertyChanged<double>(() => MaxWidth);
            }
        }
        private double _maxHeight;
        public double MaxHeigh
        {
            get
            {
                return this._maxHeight;
            }
            set
            {
                this._maxHeight = value;
                this.RaisePropertyChanged<double>(() => MaxHeigh);
            }
        }
        private string _unit;
        public string Unit
        {
            get
            {
                return this._unit;
            }
            set
            {
                this._unit = value;
                this.RaisePropertyChanged<string>(() => Unit);
            }
        }
        public void SetValue(double w, double h)
        {
            // The "0.##" format rounds to at most two decimals and drops trailing zeros: 12.345
            // becomes "12.35" and 10.0 becomes "10". GetWidth can therefore return a slightly
            // different number than was passed in.
            PanelWidth = w.ToString("0.##");
            PanelHeigh = h.ToString("0.##");
        }
        /// <summary>
        /// Returns NaN when the text is null, empty or not a number, so callers must test with
        /// double.IsNaN rather than compare it to a value.
        /// </summary>
        public double GetWidth()
        {
            if (double.TryParse(PanelWidth, out double w))
            {
                return w;
            }
            return double.NaN;
        }
        public double GetHeight()
        {
            if (double.TryParse(PanelHeigh, out double h))
            {
                return h;
            }
            return double.NaN;
        }
        private ICommand confirmcmd;
        /// <summary>
        /// The command is built on first read and reused after that.
        /// </summary>
        public ICommand ConfirmCmd
        {
            get
            {
                if (this.confirmcmd == null)
                {
                    this.confirmcmd = new CommandBase(o => OnConfirm());
                }
                return this.confirmcmd;
            }
        }
        private void OnConfirm()
        {
            double w = GetWidth(), h = GetHeight();
            if (w > 0 && h > 0 && (MaxWidth <= 0 || w <= MaxWidth) && (MaxHeigh <= 0 || h <= MaxHeigh))
                Close(true);
        }
        public SettingPanelViewModel()
        {

        }
    }
}
