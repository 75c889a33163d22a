/*
 * Menu strip of the area views: a ListBox whose items stand in a row like buttons, one selected at
 * a time. TrySetKeyboardFocus puts the keyboard focus on the selected item (else the strip).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Common.UIFrame.Control
{
    public class DListButton : ListBox
    {
        public DListButton()
        {
            SelectionMode = SelectionMode.Single;
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }

        /// <summary>
        /// True when the focus could be put on the selected item or the strip.
        /// </summary>
        public bool TrySetKeyboardFocus()
        {
            var item = SelectedItem == null ? null : ItemContainerGenerator.ContainerFromItem(SelectedItem) as IInputElement;
            var target = item ?? this;
            return Keyboard.Focus(target) == target;
        }
    }
}
