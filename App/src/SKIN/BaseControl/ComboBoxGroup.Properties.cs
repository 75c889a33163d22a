/*
 * The published lists of ComboBoxGroup that its template binds to: GroupItemsSource, the group
 * codes shown in PART_GroupListView, and GroupItemsView, the filtered view of the items shown in
 * PART_GroupItemComboBox. CollectionViewSource_Filter keeps the items whose Value starts with
 * GroupKey.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Common.Model;

namespace SKIN.BaseControl
{
    public partial class ComboBoxGroup
    {
        public static readonly DependencyProperty GroupItemsSourceProperty =
            DependencyProperty.Register(
                nameof(GroupItemsSource),
                typeof(IEnumerable),
                typeof(ComboBoxGroup),
                new PropertyMetadata(null));

        public static readonly DependencyProperty GroupItemsViewProperty =
            DependencyProperty.Register(
                nameof(GroupItemsView),
                typeof(ICollectionView),
                typeof(ComboBoxGroup),
                new PropertyMetadata(null));

        public IEnumerable GroupItemsSource
        {
            get { return (IEnumerable)GetValue(GroupItemsSourceProperty); }
        }

        private void CollectionViewSource_Filter(object sender, FilterEventArgs e)
        {
            e.Accepted = string.IsNullOrEmpty(GroupKey) ||
                         ((Node)e.Item).Value.ToString().StartsWith(GroupKey);
        }
    }
}
