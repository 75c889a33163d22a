/*
 * The unit the auto layout shows lengths in (AutolayoutViewModel): the print-unit setting
 * (appSettings INCH, SettingManage.Inch), 1 for metres and 2 for inches.
 */
namespace CanvasView.Model
{
    public enum MeterLanguage
    {
        Meter = 1,
        Inch = 2
    }
}
