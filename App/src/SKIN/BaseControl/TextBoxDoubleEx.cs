/*
 * Numeric text box built on TextBoxEx that keeps its text a number within optional MinValue and
 * MaxValue bounds. Typed input is filtered to single digits, '-' and '.', and every text change
 * restarts a one-second DispatcherTimer. When typing pauses that long, or focus is lost, the text
 * is parsed with the invariant culture and either clamped to the nearest bound or replaced by "0".
 * Ctrl plus the mouse wheel steps the value by 1 inside the bounds.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SKIN.BaseControl
{
    // 双精度浮点数输入框
    public class TextBoxDoubleEx : TextBoxEx
    {
        // 用于验证的定时器
        private DispatcherTimer _validationTimer;

        /// <summary>
        /// Both bounds default to NaN, which every check below reads as no limit on that side.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(TextBoxDoubleEx), new PropertyMetadata(Double.NaN));
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(TextBoxDoubleEx), new PropertyMetadata(Double.NaN));

        public TextBoxDoubleEx()
        {
            // 创建定时器
            _validationTimer = new DispatcherTimer();
            _validationTimer.Interval = TimeSpan.FromMilliseconds(1000); // 设置延迟时间为1000毫秒
            _validationTimer.Tick += ValidationTimer_Tick;
        }

        // 解析输入的数字
        private static bool TryParseNumber(string text, out double value)
        {
            // NumberStyles.Float allows whitespace, a leading sign, a point and an exponent, so
            // "-1.5e2" gives -150; any exception, such as from empty text or a lone "-", yields
            // false and 0.
            try
            {
                value = double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture); // 使用不变文化解析，支持负数
                return true;
            }
            catch
            {
                value = 0;
                return false;
            }
        }

        // 最大值
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        // 最小值
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        // 在文本输入之前检查输入是否只包含数字、负号和小数点
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            base.OnPreviewTextInput(e);
            // The pattern matches exactly one character, so a multi-character composition is
            // refused whole.
            e.Handled = !Regex.IsMatch(e.Text, @"^[\d-.]$");
            if (!e.Handled)
            {
                // 尝试将当前输入转换为数字
                double newValue;
                string newText = this.Text.Insert(this.CaretIndex, e.Text);
                TryParseNumber(newText, out newValue);
            }
        }

        // 鼠标滚轮事件处理，Ctrl+滚轮可以增加或减少数值
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // Only Ctrl on its own counts; other combinations get the normal wheel behaviour, and
            // unparsable text is stepped from 0.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                double value;
                TryParseNumber(this.Text, out value);
                double step = 1;
                bool increment = e.Delta > 0;

                // A step that would leave the range is skipped, not clamped: with MaxValue 5,
                // "4.5" stays put instead of becoming 5.5.
                double newValue = increment ? value + step : value - step;
                // 检查是否在Min和Max的范围内
                if ((double.IsNaN(MinValue) || newValue >= MinValue) &&
                    (double.IsNaN(MaxValue) || newValue <= MaxValue))
                {
                    // Setting Text goes through OnTextChanged and so restarts the validation
                    // timer.
                    this.Text = newValue.ToString(CultureInfo.InvariantCulture);
                }

                e.Handled = true; // 防止滚轮事件继续传递
            }

            base.OnMouseWheel(e);
        }

        // 文本改变事件处理
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // 如果已经运行在定时器上，就重启计时
            if (_validationTimer.IsEnabled)
                _validationTimer.Stop();

            // 开始计时
            _validationTimer.Start();

            base.OnTextChanged(e);
        }

        // 失去焦点事件处理，触发数值验证
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            double newValue;
            // Same checks as the timer tick, run at once: with MinValue 0 and MaxValue 100, "150"
            // becomes "100", "-3" becomes "0" and "abc" becomes "0".
            if (TryParseNumber(Text, out newValue))
            {
                // 值超出范围，重置为有效范围内的最近值
                if (!double.IsNaN(MinValue) && newValue < MinValue)
                    Text = MinValue.ToString(CultureInfo.InvariantCulture);
                else if (!double.IsNaN(MaxValue) && newValue > MaxValue)
                    Text = MaxValue.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // 如果转换失败，设置为0
                Text = "0";
            }
        }

        // 获取焦点事件处理
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }

        // 粘贴事件处理
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                string text = Convert.ToString(e.DataObject.GetData(typeof(String)));
                if (!Regex.IsMatch(text, @"^[\d-.]$"))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        // 验证定时器事件处理，当定时器停止时，触发数值验证
        private void ValidationTimer_Tick(object sender, EventArgs e)
        {
            // Stopping makes each run one-shot; a reset below changes Text, which restarts the
            // timer, and the next tick finds the text valid and leaves it.
            _validationTimer.Stop();
            double newValue;
            if (TryParseNumber(Text, out newValue))
            {
                // 值超出范围，重置为有效范围内的最近值
                if (!double.IsNaN(MinValue) && newValue < MinValue)
                    Text = MinValue.ToString(CultureInfo.InvariantCulture);
                else if (!double.IsNaN(MaxValue) && newValue > MaxValue)
                    Text = MaxValue.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // 如果转换失败，设置为0
                Text = "0";
            }
        }
    }
}
