/*
 * A pager whose state is held in CurrentPage and TotalPage. The buttons, the page list and the
 * go-to box all work by setting CurrentPage. OnCurrentPageChanged then redraws the visible page
 * numbers through CreatePage and executes Command. Those numbers come from obShortView or from
 * windows of obCollection, chosen by IsShortView, with window starts kept across calls in
 * initBeginPage. A change to TotalPage redraws the list and moves to page 1 when no positive page
 * is set.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SKIN.BaseControl
{
    /// <summary>
    /// PageControl.xaml 的交互逻辑
    /// </summary>
    public partial class PageControl : UserControl, ICommandSource
    {
        #region field
        /// <summary>
        /// The default of 0 means no page, and the callback ignores zero and negative values.
        /// Setting the same value again raises no callback, so the command does not rerun.
        /// </summary>
        public static readonly DependencyProperty CurrentPageProperty =
            DependencyProperty.Register("CurrentPage", typeof(int), typeof(PageControl),
            new FrameworkPropertyMetadata(0,
                        new PropertyChangedCallback(PageControl.OnCurrentPageChanged)));

        public static readonly DependencyProperty TotalPagePropery =
            DependencyProperty.Register("TotalPage", typeof(int), typeof(PageControl),
            new FrameworkPropertyMetadata(0,
           new PropertyChangedCallback(PageControl.OnTotalPageChanged)));

        public static readonly DependencyProperty CommandPropery =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(PageControl));

        public static readonly DependencyProperty CommandParameterPropery =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(PageControl));

        /// <summary>
        /// These are registered without callbacks. CommandTarget is overwritten with this control
        /// just before each execution.
        /// </summary>
        public static readonly DependencyProperty CommandTargetPropery =
            DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(PageControl));


        /// <summary>
        /// 获取或设置一个值，
        /// true: 如果选择1000 显示 <- 100,...,99,[100],101,...,199 -> ;
        /// false：如果选择1000 显示 << < 100 ... 99 [100] 101 ... 199 > >>
        /// </summary>
        public static readonly DependencyProperty IsShortViewPropery =
            DependencyProperty.Register("IsShortView", typeof(bool), typeof(PageControl));

        /// <summary>
        /// 最多一页Item数
        /// </summary>
        public const int ShowPageCount = 7;

        private string pattern = "";
        private string param1 = "";

        private bool isSetCurrentPageFlag = false;
        //当前的CurrentPage是否为触发currenpage的当前数据源
        private bool isTriggCurrentPageChange = false;
        #endregion

        #region ctor
        public PageControl()
        {
            InitializeComponent();
        }
        #endregion

        #region property

        /// <summary>
        /// 获取或设置当前页
        /// </summary>
        [Description("返回当前页"), Category("分页设置")]
        public int CurrentPage
        {
            get { return (int)GetValue(CurrentPageProperty); }
            set { SetValue(CurrentPageProperty, value); }
        }

        /// <summary>
        /// 获取或设置总数据条数[Item总数]
        /// </summary>
        [Description("设置总数据条数"), Category("分页设置")]
        public int TotalPage
        {
            // The code treats this as the last page number: Next stops at it, End jumps to it and
            // the GO button clamps to it.
            get
            {
                return (int)GetValue(TotalPagePropery);
            }
            set
            {
                SetValue(TotalPagePropery, value);
            }
        }

        /// <summary>
        /// CreatePage reads this on each call. No callback is registered, so changing it alone does
        /// not redraw the list.
        /// </summary>
        public bool IsShortView
        {
            get { return (bool)GetValue(IsShortViewPropery); }
            set { SetValue(IsShortViewPropery, value); }
        }

        /// <summary>
        /// 获取或设置一个命令，当点击下一页命令将绑定，此时CurrentPage为下一页页码
        /// </summary>
        [Description("设置一个命令，当CurrentPage发生变化时调用，CurrentPage为当前选择的页"), Category("分页设置")]
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandPropery); }
            set { SetValue(CommandPropery, value); }
        }

        /// <summary>
        /// 获取或设置Command绑定的参数
        /// </summary>
        [Description("设置Command绑定的参数"), Category("分页设置")]
        public object CommandParameter
        {
            get { return GetValue(CommandParameterPropery); }
            set { SetValue(CommandParameterPropery, value); }
        }

        /// <summary>
        /// 获取或设置Command的Targer
        /// </summary>
        [Description("设置Command的Targer"), Category("分页设置")]
        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetPropery); }
            set { SetValue(CommandTargetPropery, value); }
        }
        #endregion

        #region method

        /// <summary>
        /// 移动到首页，此时CurrentPage=1
        /// </summary>
        private void HomePageBtn_Click(object sender, RoutedEventArgs e)
        {
            // When the page is already 1, no change is raised and the command is not run again.
            CurrentPage = 1;
        }

        /// <summary>
        ///  移动到前一页，当CurrentPage=1时无效
        /// </summary>
        private void PreviewPageBtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPage > 1)
                CurrentPage--;
        }

        /// <summary>
        /// 移动到下一页，当CurrentPage=TotalPage时无效
        /// </summary>
        private void Nextpagebtn_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPage < TotalPage)
                CurrentPage++;
        }

        /// <summary>
        /// 移动到末页，此时CurrentPage=TotalPage
        /// </summary>
        private void Endpagebtn_Click(object sender, RoutedEventArgs e)
        {
            // With TotalPage at 0 this sets CurrentPage to 0, which the change callback ignores.
            CurrentPage = TotalPage;
        }

        /// <summary>
        /// 在GoPage对话框中输入回车
        /// </summary>
        private void GoPageTxt_KeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the GO button, this does not clamp. Only a whole number from 1 to TotalPage
            // is applied, and any other text stays in the box.
            if (e.Key == Key.Enter)
            {
                TextBox t = (TextBox)sender;
                if (t.Text.Length > 0)
                {
                    int p;
                    if (int.TryParse(t.Text, out p) && p > 0 && p <= TotalPage)
                    {
                        CurrentPage = p;
                        t.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// 在GoPage对话框中点击Go转到d对应的页
        /// </summary>
        private void GoBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this.goPageTxt.Text.Length == 0)
            {
                return;
            }
            int i = 0;
            // Out-of-range numbers are clamped: with TotalPage 20, an entry of 35 goes to 20 and
            // -3 goes to 1. Text that is not a number is ignored and left in the box.
            if (int.TryParse(goPageTxt.Text, out i))
            {
                if (i <= 0)
                {
                    i = 1;
                }
                else if (i > this.TotalPage)
                {
                    i = this.TotalPage;
                }
                SetValue(PageControl.CurrentPageProperty, i);
                goPageTxt.Text = "";
            }
        }

        /// <summary>
        /// 当PageControl初始化后加载页面数据源
        /// </summary>
        private void PageControl_Loaded(object sender, RoutedEventArgs e)
        {
            CreateObCollection();
        }

        /// <summary>
        /// 当PageControl初始化后卸载页面数据源
        /// </summary>
        private void PageControl_Unloaded(object sender, RoutedEventArgs e)
        {
            htCount.Clear();
        }

        /// <summary>
        /// 创建数据源，只显示7个数据，当页数＜6时都显示
        /// </summary>
        private void CreatePage(int index)
        {
            // The page and TotalPage are compared in blocks of pageSize by integer division, so an
            // index past TotalPage but in the same block still passes.
            int a = index / this.pageSize;
            if (index > 0 && a <= (TotalPage / this.pageSize))
            {
                // Every caller passes the page already set (OnCurrentPageChanged, or
                // OnTotalPageChanged after setting it), so this assignment re-enters nothing and
                // the window below moves once.
                CurrentPage = index;
                if (IsShortView)
                {
                    pagelistbox.ItemsSource = obShortView;
                    // obShortView must hold exactly one entry with Page 0.
                    PageModel blank = obShortView.SingleOrDefault(pm => pm.Page == 0);
                    // Example with 10 entries: an a of 7 to 9 counts as the end, so a = 8 gives 8
                    // - 10 + 8 = 6, and a = 5 gives 5 - 3 = 2.
                    if (a >= (obShortView.Count) - 3 && a < obShortView.Count)
                    {
                        blank.PageSize = a - (obShortView.Count) + 8;//显示序列的末端
                    }
                    else
                    {
                        blank.PageSize = a - 3;//显示序列的首端或中间序列
                    }
                }
                else
                {
                    // Near the end the last seven pages are shown. For example, TotalPage 20 with
                    // CurrentPage 18 shows pages 14 to 20.
                    if (CurrentPage >= 7 && (CurrentPage >= TotalPage - 3))
                    {
                        System.Collections.ObjectModel.ObservableCollection<PageModel> obPageCollection = obCollection.Where(pm => pm.Page <= TotalPage && pm.Page >= TotalPage - 6).ToObservableCollection();
                        pagelistbox.ItemsSource = obPageCollection;
                    }
                    else
                    {
                        CreatePageDataSource(index, false);
                    }

                }

            }

        }

        /// <summary>
        /// 当按下一页移动选择滚动框的时候触发
        /// </summary>
        private void Pagelistbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Reacts only to the page list's own selection, only when an item is selected, and
                // only when that item's Page differs from CurrentPage. Exceptions are swallowed.
                if (e.OriginalSource is ListBox && (e.OriginalSource as ListBox).SelectedItem != null && CurrentPage != ((PageModel)(e.OriginalSource as ListBox).SelectedItem).Page)
                {
                    CurrentPage = ((PageModel)(e.OriginalSource as ListBox).SelectedItem).Page;

                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 发送一个CurrentPageChanged事件
        /// </summary>
        private void RaiseCurrentPageChanged(ICommandSource commandSource, int currentPage)
        {
            // A non-null CommandParameter is passed as is. Otherwise the page number is passed,
            // and only when CurrentPage is positive.
            if (Command != null && CommandParameter != null)
            {
                if (Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
            else if (Command != null && CurrentPage > 0)
            {
                if (Command.CanExecute(currentPage))
                {
                    Command.Execute(currentPage);
                }
            }
        }

        /// <summary>
        /// 当CurrentPage=0时，此时选择首页触发方法
        /// </summary>
        private static void OnCurrentPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PageControl p = d as PageControl;
            if (p != null)
            {
                if ((int)e.NewValue > 0)
                {
                    p.CreatePage((int)e.NewValue);
                    // When this flag is set, the command is skipped once for this change and the
                    // flag is reset.
                    if (p.isTriggCurrentPageChange)
                    {
                        p.isTriggCurrentPageChange = false;
                    }
                    else
                    {
                        p.CommandTarget = p.selfPageControl;
                        if (p.Command != null)
                        {
                            // The command receives CommandParameter, not the new page. The cast to
                            // ICommandSource reaches the same public property.
                            if (p.Command.CanExecute(p.CommandParameter))
                            {
                                p.Command.Execute(((ICommandSource)p).CommandParameter);
                            }
                        }
                    }
                }
            }
        }

        private static void OnTotalPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PageControl p = d as PageControl;
            if (p != null)
            {
                // Example: with CurrentPage 0 and TotalPage set to 20, CurrentPage becomes 1,
                // whose callback draws the list and runs the command, and CreatePage then runs
                // once more. If the page was already 1, only the direct CreatePage call runs.
                if ((int)d.GetValue(CurrentPageProperty) > 0)
                {
                    if ((int)e.NewValue > 0)
                    {
                        p.CreatePage((int)d.GetValue(CurrentPageProperty));
                    }
                    else
                    {
                        p.CurrentPage = 1;
                        p.CreatePage(p.CurrentPage);
                    }
                }
                else
                {
                    p.CurrentPage = 1;
                    p.CreatePage(p.CurrentPage);
                }
            }
        }

        private void CreatePageDataSource(int index, bool isSetCurrentPage)
        {
            // num counts ten-page blocks above the first six: TotalPage 106 gives (106 - 6) / 10 =
            // 10.
            int num = (TotalPage - 6) / 10;
            System.Collections.ObjectModel.ObservableCollection<PageModel> obPageCollection = null;
            // Forward step: reaching initBeginPage[2] shows 41 pages from there. For example, a
            // start of 10 shows pages 10 to 50, then [1] becomes 10 and [2] becomes 20, while [0]
            // is unchanged.
            if (index == this.initBeginPage[2] && num - 1 > 2)
            {
                obPageCollection = obCollection.Where(pm => pm.Page >= this.initBeginPage[2] && pm.Page <= this.initBeginPage[2] + 40).ToObservableCollection();
                this.initBeginPage[1] = this.initBeginPage[2];
                this.initBeginPage[2] = this.initBeginPage[2] + 10;
                pagelistbox.ItemsSource = obPageCollection;
                return;
            }
            // Backward step: a page before [2], while [0] is above 1, shows pages from [0]. For
            // example, [0] = 21 shows 21 to 61, and the starts then become 11, 21 and 31.
            if (index < this.initBeginPage[2] && this.initBeginPage[0] > 1)
            {
                obPageCollection = obCollection.Where(pm => pm.Page >= this.initBeginPage[0] && pm.Page <= this.initBeginPage[0] + 40).ToObservableCollection();
                int temp = this.initBeginPage[0];
                this.initBeginPage[0] = this.initBeginPage[0] - 10;
                this.initBeginPage[1] = temp;
                this.initBeginPage[2] = temp + 10;

                pagelistbox.ItemsSource = obPageCollection;
                return;
            }
            // Jump: all three starts move to [2] plus 30, 40 and 50. The window of up to 50 pages
            // is set by num alone, not by index.
            if (index > this.initBeginPage[2] + 40 && this.initBeginPage[2] > 9 && IsInPageDataSourceScope(index))
            {
                int index1 = num / 5;
                int index2 = num % 5;
                this.initBeginPage[0] = this.initBeginPage[2] + 30;
                this.initBeginPage[1] = this.initBeginPage[2] + 40;
                this.initBeginPage[2] = this.initBeginPage[2] + 50;

                obPageCollection = obCollection.Where(pm => pm.Page <= 50 * (index1 + 4) + index2 * 10 && pm.Page > 50 * (index1 + 3) + index2 * 10).ToObservableCollection();

            }

            if (isSetCurrentPage && obPageCollection != null)
            {
                this.CurrentPage = obPageCollection.FirstOrDefault(c => string.CompareOrdinal(c.TitleText, "1") > 0).Page;
            }
            // When no case matched, obPageCollection is still null and the list is emptied.
            pagelistbox.ItemsSource = obPageCollection;
        }

        private bool IsInPageDataSourceScope(int index)
        {
            // Takes the pages from 20 below to 20 above index rounded down to ten; for example, 57
            // gives 30 to 70. It returns true only when exactly nine entries fall there and
            // exactly two of them are "…".
            int start = index - index % 10 - 20;
            int end = index - index % 10 + 20;
            var pageModels = obCollection.Where(a => a.Page >= start && a.Page <= end).ToList();
            int itemCount = pageModels.Count;
            int count = pageModels.Count(b => b.TitleText.Equals("…"));
            if (count == 2 && itemCount == 9)
            {
                return true;
            }
            return false;
        }


        #endregion
    }
}
