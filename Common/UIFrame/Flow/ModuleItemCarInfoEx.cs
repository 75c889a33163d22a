/*
 * A module tab of a data area that holds a design canvas: the data areas create one for each
 * opened pattern, and the design screen reads the tab it runs in. Datas are the patterns opened in
 * it, View the screen it shows (none for the area's list tab), AddTime when it was opened, Record
 * the row it was opened from, Brands/Archives the car and saved design the share dialog reads.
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

        /// <summary>
        /// 打开的图纸名（画布的文件名）
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 画布菜单隐藏项的时间戳（毫秒部分）
        /// </summary>
        public int LongMS { get; set; }

        /// <summary>
        /// 图纸来源的记录（车型数据、我的数据或打印记录的行）
        /// </summary>
        public object Record { get; set; }

        /// <summary>
        /// The catalogue car and the saved design of the tab's pattern (for sharing it).
        /// </summary>
        public CarSourceInfo Brands { get; set; } = new CarSourceInfo();

        public CarSourceInfo Archives { get; set; } = new CarSourceInfo();
    }
}
