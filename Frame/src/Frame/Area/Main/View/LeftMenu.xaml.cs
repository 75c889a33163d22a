/*
 * The shell's module menu: the modules of DefaultViewModel.ModuleItems, the selected one bound to
 * SelectModuleItem.
 */
using System.Windows.Controls;

namespace Frame.Area.Main.View
{
    public partial class LeftMenu : UserControl
    {
        public LeftMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-reads the module items (after the menu list was rebuilt in place).
        /// </summary>
        public void MarkVisibleModuleItemsChanged()
        {
            menu.Items.Refresh();
        }

        /// <summary>
        /// Brings the module selected for this session into view.
        /// </summary>
        public void FreezeSessionMenuState()
        {
            if (menu.SelectedItem != null)
                menu.ScrollIntoView(menu.SelectedItem);
        }
    }
}
