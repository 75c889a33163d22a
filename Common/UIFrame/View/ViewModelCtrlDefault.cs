/*
 * Base of the view models behind area controls: a ViewModelDefault whose OnPropertyChanged takes
 * the caller's property name. ActivedModuleItem is the tab the area works in now (the one a
 * pattern was last opened in).
 */
using System.Runtime.CompilerServices;
using Common.UIFrame.Flow;

namespace Common.UIFrame.View
{
    public class ViewModelCtrlDefault : ViewModelDefault
    {
        private ModuleItemCarInfoEx activedModuleItem;

        public ModuleItemCarInfoEx ActivedModuleItem
        {
            get { return activedModuleItem; }
            set { activedModuleItem = value; OnPropertyChanged(); }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
