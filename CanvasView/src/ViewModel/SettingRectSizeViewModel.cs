/*
 * Edits a rectangle's width and height as text and, when IsRatio is on, ties them to Ratio, which
 * OnRatioChange treats as height divided by width. Turning IsRatio on or setting Ratio runs
 * OnRatioChange, which keeps the shorter side and recomputes the other from Ratio. Edits to
 * WidthStr or HeightStr reach PropertyChangedEx, which derives a new Ratio from them and so
 * triggers OnRatioChange again. Confirm closes with OK when both sides are positive numbers;
 * reload puts back the size the dialog opened with. The _updatingRatioSize flag marks writes made by the code itself
 * so PropertyChangedEx ignores them, and the ratio base fields keep the last known size that
 * recomputation starts from.
 */
using Common.UIFrame.View;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using static System.Net.Mime.MediaTypeNames;

namespace CanvasView.ViewModel
{
    public class SettingRectSizeViewModel : ViewModelDefault
    {
        private bool _isRatio;
        /// <summary>
        /// Public field: writing it directly skips both OnRatioChange and the change notification
        /// that the Ratio setter performs.
        /// </summary>
        public double _ratio;

        private string _unit;
        private string _widthStr;
        private string _heightStr;
        private double _ratioBaseWidth;
        private double _ratioBaseHeight;
        /// <summary>
        /// True while the code itself writes WidthStr and HeightStr, so those writes are not taken
        /// for user edits.
        /// </summary>
        private bool _updatingRatioSize;
        private double reloadWidth;
        private double reloadHeight;

        public bool IsRatio
        {
            get
            {
                return this._isRatio;
            }
            set
            {
                this._isRatio = value;
                if (value)
                {
                    OnRatioChange();
                }
                this.RaisePropertyChanged<bool>(() => IsRatio);
            }
        }
        public double Ratio
        {
            get
            {
                return this._ratio;
            }
            set
            {
                this._ratio = value;
                if (IsRatio)
                {
                    OnRatioChange();
                }
                this.RaisePropertyChanged<double>(() => Ratio);
            }
        }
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
        public string WidthStr
        {
            get
            {
                return this._widthStr;
            }
            set
            {
                this._widthStr = value;
                this.RaisePropertyChanged<string>(() => WidthStr);
            }
        }
        public string HeightStr
        {
            get
            {
                return this._heightStr;
            }
            set
            {
                this._heightStr = value;
                this.RaisePropertyChanged<string>(() => HeightStr);
            }
        }

        public double ReloadWidth
        {
            get
            {
                return this.reloadWidth;
            }
            set
            {
                this.reloadWidth = value;
                this.RaisePropertyChanged<double>(() => ReloadWidth);
            }
        }
        public double ReloadHeight
        {
            get
            {
                return this.reloadHeight;
            }
            set
            {
                this.reloadHeight = value;
                this.RaisePropertyChanged<double>(() => ReloadHeight);
            }
        }

        /// <summary>
        /// The bases are assigned after SetSizeText because SetSizeText captures them from the
        /// rounded text; this order leaves them holding the exact values passed in.
        /// </summary>
        public void SetValue(double w, double h)
        {
            SetSizeText(w, h);
            _ratioBaseWidth = w;
            _ratioBaseHeight = h;


        }
        public double GetWidth()
        {
            if (TryParseNumber(WidthStr, out double w))
            {
                return w;
            }
            return double.NaN;
        }
        public double GetHeight()
        {
            if (TryParseNumber(HeightStr, out double h))
            {
                return h;
            }
            return double.NaN;
        }
        private ICommand confirmcmd;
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
            if (GetWidth() > 0 && GetHeight() > 0)
                Close(true);
        }
        private ICommand reloaddatacmd;
        public ICommand ReloadDataCmd
        {
            get
            {
                if (this.reloaddatacmd == null)
                {
                    this.reloaddatacmd = new CommandBase(o => OnReload());
                }
                return this.reloaddatacmd;
            }
        }

        private void OnReload()
        {
            SetValue(ReloadWidth, ReloadHeight);
            if (ReloadWidth > 0)
                Ratio = ReloadHeight / ReloadWidth;
        }
        /// <summary>
        /// Turns a user edit into a new Ratio, height/width as OnRatioChange reads it. Example with
        /// height 10: changing width from 20 to 40 gives 10/40 = 0.25, then OnRatioChange keeps
        /// height 10 and writes width 10/0.25 = 40, so the text stays as typed. Differences under 0.0000001 are dropped, which stops the Ratio setter
        /// from looping back here.
        /// </summary>
        protected override void PropertyChangedEx(string propertyName)
        {
        

            if (_updatingRatioSize || !IsRatio)
            {
                return;
            }

            if (propertyName != nameof(WidthStr) && propertyName != nameof(HeightStr))
            {
                return;
            }

            if (!TryParseNumber(WidthStr, out double width) || !TryParseNumber(HeightStr, out double height))
            {
                return;
            }

            // With Ratio at zero or below, edits never create one; a positive Ratio must first
            // come through the property.
            if (Ratio <= 0)
            {
                return;
            }

            double nextRatio = height / width;
            if (Math.Abs(nextRatio - Ratio) < 0.0000001)
            {
                return;
            }

            Ratio = nextRatio;
        }

        /// <summary>
        /// Does nothing unless both texts parse. Example: width 20, height 10, Ratio 0.5 keeps
        /// height 10 and writes width 10/0.5 = 20. When both sides equal the shorter side times
        /// Ratio, as with 10 by 10 and Ratio 1, the size is rewritten unchanged.
        /// </summary>
        private void OnRatioChange()
        {
            if (!TryParseNumber(WidthStr, out double width) || !TryParseNumber(HeightStr, out double height))
            {
                return;
            }

            CaptureRatioBase();

            // Returning here means the division that computes the width never divides by zero.
            if (Ratio <= 0)
            {
                return;
            }

            if (!IsRatio)
            {
                Ratio = height / width;
                return;
            }

            _updatingRatioSize = true;
            try
            {
                // A base of almost exactly zero falls back to the parsed text value.
                double baseWidth = Math.Abs(_ratioBaseWidth) < 0.0000001 ? width : _ratioBaseWidth;
                double baseHeight = Math.Abs(_ratioBaseHeight) < 0.0000001 ? height : _ratioBaseHeight;
                double primaryForSecondary = Math.Min(Math.Abs(baseWidth), Math.Abs(baseHeight)) * Ratio;
                if (Math.Abs(baseWidth - primaryForSecondary) < 0.0000001 &&
                    Math.Abs(baseHeight - primaryForSecondary) < 0.0000001)
                {
                    SetSizeText(baseWidth, baseHeight);
                    return;
                }

                if (baseWidth < baseHeight)
                {
                    SetSizeText(baseWidth, baseWidth * Ratio);
                }
                else
                {
                    SetSizeText(baseHeight / Ratio, baseHeight);
                }
            }
            finally
            {
                EndRatioSizeUpdate();
            }
        }

        private void CaptureRatioBase()
        {
            if (TryParseNumber(WidthStr, out double width))
            {
                _ratioBaseWidth = width;
            }

            if (TryParseNumber(HeightStr, out double height))
            {
                _ratioBaseHeight = height;
            }
        }

        /// <summary>
        /// Sets the flag around both writes so PropertyChangedEx ignores them, and
        /// EndRatioSizeUpdate then recaptures the bases from the formatted text.
        /// </summary>
        private void SetSizeText(double width, double height)
        {
            _updatingRatioSize = true;
            try
            {
                WidthStr = width.ToString("0.##");
                HeightStr = height.ToString("0.##");
            }
            finally
            {
                EndRatioSizeUpdate();
            }
        }

        /// <summary>
        /// Turns a comma into a dot before an invariant parse, so "12,5" and "12.5" both read as
        /// 12.5 and text formatted in a comma-decimal culture reads back; "1,234.5" becomes
        /// "1.234.5" and fails.
        /// </summary>
        private bool TryParseNumber(string value, out double result)
        {
            value = (value ?? "").Trim().Replace(",", ".");
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        public SettingRectSizeViewModel()
        {
         
        }

        /// <summary>
        /// Recaptures only while the flag is still set. A nested SetSizeText inside OnRatioChange
        /// has already cleared the flag, so the outer call just clears it again.
        /// </summary>
        private void EndRatioSizeUpdate()
        {
            if (_updatingRatioSize)
            {
                CaptureRatioBase();
            }

            _updatingRatioSize = false;
        }
    }
}
