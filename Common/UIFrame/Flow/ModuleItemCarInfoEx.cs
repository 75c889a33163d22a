/*
 * A module tab of a data area that holds a design canvas: the data areas create one for each
 * opened pattern, and the design screen reads the tab it runs in. Datas are the patterns opened in
 * it, View the screen it shows (none for the area's list tab), AddTime when it was opened.
 */
using System;
using System.Collections.Generic;
using Common.Model;

namespace Common.UIFrame.Flow
{
    public class ModuleItemCarInfoEx : ModuleItemEx
    {
        public List<DataInfo> Datas { get; set; }

        public object View { get; set; }

        public DateTime AddTime { get; set; }
    }
}
