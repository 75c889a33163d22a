/*
 * Turns a ComboBox into a grouped picker over Node items. The template supplies a group list, an
 * inner combo box and a popup. UpdateGroupSource collects the first two characters of each Node's
 * Value as group codes and wraps ItemsSource in a CollectionViewSource, whose view is published as
 * GroupItemsView. Picking a group, or clicking the inner combo box away from its entries, puts a
 * prefix filter on that view and refreshes it. Changes to GroupKey or ItemsSource rebuild the
 * groups.
 */
using Common.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace SKIN.BaseControl
{
    public partial class ComboBoxGroup : ComboBox
    {
        private ListView _groupListView;
        private ComboBox _combobox;
        private Popup _popup;
        private ScrollViewer _itemsScrollViewer;
        /// <summary>
        /// Owns the filtered view. UpdateGroupSource creates one only while this is null, and
        /// OnItemsSourceChanged clears it so that a new source gets a new view.
        /// </summary>
        private CollectionViewSource _collectionViewSource;
        public static readonly DependencyProperty CornerRadiusProperty =
           DependencyProperty.Register(
               "CornerRadius",
               typeof(CornerRadius),
               typeof(ComboBoxGroup),
               new PropertyMetadata(new CornerRadius(15)));

        // 定义水印文本属性
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(
                "Watermark",
                typeof(string),
                typeof(ComboBoxGroup),
                new PropertyMetadata("请选择..."));

        /// <summary>
        /// 左侧列表的分组Key
        /// </summary>
        public static readonly DependencyProperty GroupKeyProperty =
            DependencyProperty.Register(
                nameof(GroupKey),
                typeof(string),
                typeof(ComboBoxGroup),
                new PropertyMetadata(OnGroupKeySelectorChanged)
            );

        /// <summary>
        /// Read-only wrapper that stays null until UpdateGroupSource has built the view. The
        /// selection handlers assign its Filter directly.
        /// </summary>
        public System.ComponentModel.ICollectionView GroupItemsView
        {
            get { return (System.ComponentModel.ICollectionView)GetValue(GroupItemsViewProperty); }
        }


        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        // 水印文本
        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        /// <summary>
        /// Setting it rebuilds the groups through OnGroupKeySelectorChanged. With a key the view's
        /// own filter keeps only items whose Value starts with it; without one it keeps all.
        /// </summary>
        public string GroupKey
        {
            get { return (string)GetValue(GroupKeyProperty); }
            set { SetValue(GroupKeyProperty, value); }
        }
        private static void OnGroupKeySelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ComboBoxGroup control)
                control.UpdateGroupSource();
        }
        static ComboBoxGroup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
               typeof(ComboBoxGroup),
               new FrameworkPropertyMetadata(typeof(ComboBoxGroup))
           );
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The parts are looked up with as, so a missing part leaves its field null and its
            // handlers unattached.
            _groupListView = this.GetTemplateChild("PART_GroupListView") as ListView;
            _combobox = this.GetTemplateChild("PART_GroupItemComboBox") as ComboBox;
            // This is a direct cast, so a PART_Popup of another type throws, while a missing one
            // gives null.
            _popup = (System.Windows.Controls.Primitives.Popup)GetTemplateChild("PART_Popup");

            if (_groupListView != null)
                _groupListView.SelectionChanged += _groupListView_SelectionChanged;

            if (_combobox != null)
            {
                _combobox.SelectionChanged += _combobox_SelectionChanged;
                _combobox.PreviewMouseLeftButtonUp += _combobox_PreviewMouseLeftButtonUp;
            }


            if (_popup != null)
            {
                // Each time the popup opens, it finds the first ScrollViewer under the inner combo
                // box and scrolls it to the top.
                _popup.Opened += (s, e) =>
                {
                    // ✅ 获取 ComboBox 中的 ScrollViewer
                    _itemsScrollViewer = FindScrollViewer(_combobox); // 核心代码

                    _itemsScrollViewer?.ScrollToTop();
                    _itemsScrollViewer?.ScrollToVerticalOffset(0);   // 滚动到顶部
                };


            }
            // Items bound before the template was applied get their view now.
            UpdateGroupSource();
        }
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // 清理旧数据源相关资源
            if (_collectionViewSource != null)
            {
                _collectionViewSource.Filter -= CollectionViewSource_Filter;
                _collectionViewSource = null;
            }

            // 处理新数据源
            if (newValue != null)
            {
                // A null new source skips the rebuild, so the published groups and view keep their
                // previous values.
                UpdateGroupSource();
            }

            // 必须调用基类实现
            base.OnItemsSourceChanged(oldValue, newValue);
            OnDataArrived(newValue);
        }

        private void _combobox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Any exception is swallowed here, including one from the visual-tree walk when
            // OriginalSource is not a Visual.
            try
            {
                var originalSource = e.OriginalSource as DependencyObject;
                // This acts only when the click did not land inside a ComboBoxItem, that is, on
                // the box rather than on an entry.
                if (ComboBoxGroup.FindParentAncestorswed<ComboBoxItem>(originalSource) == null)
                {
                    // The predicate runs once per item during Refresh and reads the group list's
                    // selection each time. Items with a null Value are kept, and so is every item
                    // when no group or the ALL group is selected.
                    GroupItemsView.Filter = (i) =>
                    {
                        e.Handled = false;
                        ComboBoxGroup.FindParentAncestorswed<ComboBox>(_groupListView)?.Focus();

                        var group = _groupListView.SelectedItem as string;
                        if (!string.IsNullOrEmpty(group) && group != "ALL")
                        {
                            string itemValue = ((Node)i)?.Value;

                            if (itemValue != null)
                            {
                                return itemValue.ToString().StartsWith(group);
                            }
                        }

                        return true;
                    };

                    GroupItemsView.Refresh();
                    _combobox.Focus();

                }
                else
                {
                    return;
                }
            }
            catch (Exception exx)
            {

            }
        }

        private void _combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combobox = sender as ComboBox;
            // Entries are read as ComboBoxItem containers. When the box holds Node data objects
            // these are null, and the deselect loop is skipped.
            ComboBoxItem selectedItem = e.AddedItems.Count > 0 ? e.AddedItems[0] as ComboBoxItem : null;
            ComboBoxItem oldSelectedItem = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as ComboBoxItem : null;
            System.Windows.Controls.Panel panel = selectedItem?.Parent as System.Windows.Controls.Panel;

            if (panel != null)
            {
                foreach (ComboBoxItem item in panel.Children)
                {
                    if (item.IsSelected == true && item != selectedItem)
                    {
                        item.IsSelected = false;
                    }
                }
            }


            // 外部控件，自适应宽度，根据选项内容
             var autoWidth= LangRD.frm.PublicFunction.GetTextWidth(((Node)combobox.SelectedItem)?.Name,FontSize, this.FontWeight.ToString())+50;
            // The width only grows. For example, a GetTextWidth result of 90 plus 50 gives 140,
            // which replaces an ActualWidth of 120, while 40 plus 50 gives 90 and leaves the width
            // at 120.
            _combobox.Width = autoWidth > _combobox.ActualWidth ? autoWidth : _combobox.ActualWidth; 

        }

        private void _groupListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Replaces any earlier filter with a prefix match on the selected group (ALL keeps
            // every item). Value is read without a null check, so every item must be a Node with a Value.
            GroupItemsView.Filter = (i) =>
            {
                var group = _groupListView.SelectedItem as string;
                if (!String.IsNullOrEmpty(group) && group != "ALL")
                {

                    return ((Node)i).Value.ToString().StartsWith(group);
                }
                return true;
            };

            GroupItemsView.Refresh();
        }

        /// <summary>
        /// Only the inner combo box's handler is suspended. Changing the list's selection still
        /// runs _groupListView_SelectionChanged and refilters the view.
        /// </summary>
        private void SetGroupItemSilently(ListView listview, string value)
        {
            _combobox.SelectionChanged -= _combobox_SelectionChanged;
            listview.SelectedItem = value;
            _combobox.SelectionChanged += _combobox_SelectionChanged;

        }

        private void SetComboxItemSilently(ComboBox comboBox, Node value)
        {
            _combobox.SelectionChanged -= _combobox_SelectionChanged;
            comboBox.SelectedItem = value;
            _combobox.SelectionChanged += _combobox_SelectionChanged;
        }

        private void UpdateGroupSource()
        {
            if (ItemsSource == null) return;

            // Cast throws on any item that is not a Node. The group query reads this snapshot
            // list.
            var original = ItemsSource.Cast<Node>().ToList();

            // Example: Values AB12, AB34, CD1 and X give AB, CD, ALL after Distinct, since X is
            // shorter than two characters and is dropped. The stable OrderBy then moves ALL to the
            // front: ALL, AB, CD.
            var uniqueGroups = original
                .Select(i => i.Value.ToString())
                .Where(s => s.Length >= 2)
                .Select(s => s.Substring(0, 2))
                .Append("ALL")   // 新增全部选项
                .Distinct()
                .OrderBy(t => t == "ALL" ? "0" : "1");  // 强制排序

            // 只更新分组源
            SetValue(GroupItemsSourceProperty, uniqueGroups);

            // 初始化过滤器（仅一次）
            // 为分组列表设置初始过滤器
            if (_groupListView != null && _collectionViewSource == null)
            {
                // The view is built only once the template's group list exists, and only once per
                // source.
                _collectionViewSource = new CollectionViewSource
                {
                    Source = ItemsSource
                };

                var view = _collectionViewSource.View as CollectionView;
                SetValue(GroupItemsViewProperty, view);

                _collectionViewSource.Filter += (sender, e) =>
                {
                    e.Accepted = string.IsNullOrEmpty(GroupKey) ||
                                 ((Node)e.Item).Value.ToString().StartsWith(GroupKey);
                };

            }
        }

        /// <summary>
        /// Depth-first search. It returns obj itself if it is a ScrollViewer, otherwise the first
        /// one among its descendants in child order, or null.
        /// </summary>
        private ScrollViewer FindScrollViewer(DependencyObject obj)
        {
            if (obj is ScrollViewer) return obj as ScrollViewer;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                var result = FindScrollViewer(child);
                if (result != null) return result;
            }

            return null;
        }

        /// <summary>
        /// The walk starts at the element's parent, so the element itself is never matched. It
        /// returns the nearest visual ancestor of type T, or null at the root.
        /// </summary>
        public static T FindParentAncestorswed<T>(DependencyObject element) where T : Control
        {
            DependencyObject parent = element;

            while ((parent = VisualTreeHelper.GetParent(parent)) != null)
            {
                if (parent is T)
                    return parent as T;
            }
            return null;
        }
    }

}
