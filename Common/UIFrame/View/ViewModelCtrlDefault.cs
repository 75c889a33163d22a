/*
 * Base of the view models behind area controls: a ViewModelDefault whose OnPropertyChanged takes
 * the caller's property name.
 */
using System.Runtime.CompilerServices;

namespace Common.UIFrame.View
{
    public class ViewModelCtrlDefault : ViewModelDefault
    {
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
