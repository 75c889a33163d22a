/*
 * Dialog that collects the text, a font family and a size, checks them when OK is pressed, and
 * leaves the result in InputText and Font, closing with DialogResult true.
 */
using System.CodeDom.Compiler;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Common.UIFrame.View;
namespace CanvasView.Design.Control {
    /// <summary>
    /// FontStyleWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FontStyleWindow : BaseWindow {
        public string InputText;
        public System.Drawing.Font Font;
        public FontStyleWindow() {
            this.DataContext = this;
            this.InitializeComponent();
            this.ShowText.Tag = 0;
        }
        private void Button_Click(object sender, RoutedEventArgs e) {
            if (this.InputText1.Text.Trim().Length <= 0) {
                this.ShowMessage("请输入文字内容!", "提示");
                return;
            }
            // A blank size becomes 16. The regex then rejects any non-digit character, so 12.5, -3
            // or embedded spaces fail, and the next check rejects 0.
            if (this.TextSize.Text.Trim().Length <= 0) {
                this.TextSize.Text = "16";
            }
            Regex rg = new Regex("[^0-9]+");
            if (rg.IsMatch(this.TextSize.Text)) {
                this.ShowMessage("文字大小输入有误!", "提示");
                return;
            }
            float size = float.Parse(this.TextSize.Text);
            if (size <= 0) {
                this.ShowMessage("文字大小输入有误!", "提示");
                return;
            }
            // The family name is the Source string of the selected system font.
            this.Font = new System.Drawing.Font(this.CBFonts.SelectedValue as string, size);
            this.InputText = this.InputText1.Text;
            this.DialogResult = true;
        }
    }
}
