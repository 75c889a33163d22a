/*
 * The design screen's own settings (VMSettingInfo.vinfo): the recent pattern list ("<folder>?name"
 * entries), the folder patterns are kept in, the line-tool choice IsPolyline (the text of
 * canvasview39 "折线" or canvasview40 "直线"), whether the edited command runs after an open
 * ("true"), and the view the last pattern was opened at (size in 0.01 mm, zoom, scroll offsets,
 * visible area, the car view memories the data area handed in). VMSettingVehicleInfo keeps them
 * in an XML file in the user's local application folder.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;

namespace CanvasView.ViewModel
{
    public class VMSettingInfo
    {
        private static VMSettingInfo _vinfo;

        public static VMSettingInfo vinfo
        {
            get { return _vinfo ?? (_vinfo = VMSettingVehicleInfo.readFile()); }
            set { _vinfo = value; }
        }

        public ObservableCollection<string> RecentFileList { get; set; } = new ObservableCollection<string>();
        public string CFolderPath { get; set; } = "";
        public string IsCommandAuto { get; set; } = "false";
        public string IsPolyline { get; set; }
        public System.Drawing.Size CarSize { get; set; }
        public double Zoom { get; set; } = 1;
        public double UserHScrollOffset { get; set; }
        public double UserVScrollOffset { get; set; }
        /// <summary>
        /// 用户视图：可见区域（毫米，"x,y,宽,高"）
        /// </summary>
        public string[] UserViews { get; set; } = new string[1];
        public string vCarViews { get; set; }
        public string xCarViews { get; set; }
    }

    public static class VMSettingVehicleInfo
    {
        public static string FilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FilmDesigner", "CanvasSetting.xml");

        /// <summary>
        /// The saved settings; new ones when there is no file or it does not read.
        /// </summary>
        public static VMSettingInfo readFile()
        {
            try
            {
                if (File.Exists(FilePath))
                    using (var fs = File.OpenRead(FilePath))
                        return (VMSettingInfo)new XmlSerializer(typeof(VMSettingInfo)).Deserialize(fs);
            }
            catch (InvalidOperationException) { }
            return new VMSettingInfo { IsPolyline = LangRD.R_CanvasView("canvasview39") };
        }

        public static void writeFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (var fs = File.Create(FilePath))
                new XmlSerializer(typeof(VMSettingInfo)).Serialize(fs, VMSettingInfo.vinfo);
        }
    }

    /// <summary>
    /// 分离文件名规则
    /// </summary>
    public static class SeparateFileName
    {
        /// <summary>
        /// An SE5 file (a separated part, ".se5"); the recent list does not keep them.
        /// </summary>
        public static bool isSE5(string name)
        {
            return (name ?? "").EndsWith(".se5", StringComparison.OrdinalIgnoreCase);
        }
    }
}
