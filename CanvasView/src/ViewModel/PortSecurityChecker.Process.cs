/*
 * What PortSecurityChecker reads of a running process: the file name of its program, its main
 * window's title and the product name, file description and original file name of its version
 * information. A process that ended or may not be read (another user's, a system one) gives null.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace CanvasView.ViewModel
{
    internal partial class PortSecurityChecker
    {
        private static string ReadProcessFileName(Process process)
        {
            return Read(() => Path.GetFileName(process.MainModule.FileName));
        }

        private static string ReadProcessMainWindowTitle(Process process)
        {
            return Read(() => process.MainWindowTitle);
        }

        private static string ReadProcessProductName(Process process)
        {
            return Read(() => process.MainModule.FileVersionInfo.ProductName);
        }

        private static string ReadProcessFileDescription(Process process)
        {
            return Read(() => process.MainModule.FileVersionInfo.FileDescription);
        }

        private static string ReadProcessOriginalFilename(Process process)
        {
            return Read(() => process.MainModule.FileVersionInfo.OriginalFilename);
        }

        private static string Read(Func<string> read)
        {
            try { return read(); }
            catch (Exception) { return null; }
        }
    }
}
