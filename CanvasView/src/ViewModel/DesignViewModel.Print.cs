/*
 * The print and cutting commands of the design screen (PlayCommand, CuttingCommand): both open the
 * print window (SelectPrintWindow) over the canvas, with the source of the design (the record of
 * the screen's tab: SourceId, SourceNo, SourceType, CarFileIds) and the print modes the tenant
 * allows.
 */
using CanvasView.Design.View;
using Common;
using System.Collections.Generic;
using System.Windows;

namespace CanvasView.ViewModel
{
    public partial class DesignViewModel
    {
        private void OpenPrint()
        {
            if (CopyList.Count == 0)
            {
                MessageService.Show(LangRD.R_CanvasView("canvasview85"));//"没有图形"
                return;
            }
            var module = ModuleItem;
            var record = module?.Record;
            System.Func<string, object> source = name => record?.GetType().GetProperty(name)?.GetValue(record);
            new SelectPrintWindow(canvasView, source("SourceId") as string, source("SourceNo") as string, source("SourceType") as int? ?? 0,
                SelectPrintWindowViewModel.PrintModes(), source("CarFileIds") as List<string> ?? new List<string>(), module)
            { Owner = Window.GetWindow(canvasView) }.ShowDialog();
        }
    }
}
