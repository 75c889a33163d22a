/*
 * A module tab of a data area that holds a design canvas: the data areas create one for each
 * opened pattern, and the design screen reads the tab it runs in.
 */
namespace Common.UIFrame.Flow
{
    public class ModuleItemCarInfoEx : ModuleItemEx
    {
    }
}
