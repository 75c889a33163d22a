/*
 * The cutting switches of this client, as the print window starts with them: seal line and its
 * length, corner knife and its offset (millimetres), the cutter's resolution (dpi) and return to
 * zero after a cut. Read from the program's appSettings under these names each time; a flag is on
 * for "Y" ("1" for return to zero). Unset: all off, 1016 dpi.
 */
using Core.Kernel;

namespace Common.UIFrame.Flow
{
    public static class FlowControlCenter
    {
        public static CutSwitchInfo LoadCurSwitchInfo()
        {
            return new CutSwitchInfo
            {
                IsSealLineEnable = Read("IsSealLineEnable", "N"),
                SealLineOffset = Read("SealLineOffset", "0"),
                IsEnableCornerKnife = Read("IsEnableCornerKnife", "N"),
                RoundKnifeOffset = Read("RoundKnifeOffset", "0"),
                AccuratePosWidth = Read("AccuratePosWidth", "1016"),
                AccuratePosHeight = Read("AccuratePosHeight", "1016"),
                IsAutoReturnZeroAfterCutting = Read("IsAutoReturnZeroAfterCutting", "0")
            };
        }

        private static string Read(string key, string unset)
        {
            return CustomConfigurationManager.AppSettings[key] ?? unset;
        }
    }

    public class CutSwitchInfo
    {
        public string IsSealLineEnable { get; set; }
        public string SealLineOffset { get; set; }
        public string IsEnableCornerKnife { get; set; }
        public string RoundKnifeOffset { get; set; }
        /// <summary>
        /// 切割机分辨率 X/Y（dpi）
        /// </summary>
        public string AccuratePosWidth { get; set; }
        public string AccuratePosHeight { get; set; }
        public string IsAutoReturnZeroAfterCutting { get; set; }
    }
}
