/*
 * Lists plotter connections by running console commands and parsing their text output:
 * GetUsbPrinters fills usbNameAndPath with device paths for printers on USB ports, and
 * GetComPortNames returns serial port names.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Collections.Generic;

namespace CanvasView.ViewModel.Service
{
    public class PrintService
    {
        /// <summary>
        /// Created on the first USB hit and kept between calls, so entries from earlier scans
        /// remain until the same name overwrites them.
        /// </summary>
        public Dictionary<string, string> usbNameAndPath;

        public bool GetUsbPrinters()
        {
            bool success = false;
            Process proc = new Process();
            proc.StartInfo.FileName = "cmd";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.Arguments = "/c wmic path win32_printer get name,PortName";//执行命令
            proc.StartInfo.RedirectStandardOutput = true;

            proc.Start();
            // Reading all output before WaitForExit keeps the child process from blocking on a
            // full output pipe.
            string strUseCombo = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            var lines = strUseCombo.Split('\n');

            foreach (var item in lines)
            {
                // Any line containing USB counts, whether in the name or the port. The key is the
                // text before the first space and the path is the last space-separated token after
                // \\.\, so "Plotter   USB001" maps Plotter to \\.\USB001.
                if (item.Contains("USB"))
                {
                    var usbdata = item.Trim().Split(' ');
                    string printname = usbdata[0];
                    var portname = $"\\\\.\\{usbdata[usbdata.Length - 1].TrimEnd('\r')}";
                    if (usbNameAndPath == null)
                        usbNameAndPath = new Dictionary<string, string>();
                    if (this.usbNameAndPath.ContainsKey(printname))
                        usbNameAndPath[printname] = portname;
                    else
                        this.usbNameAndPath.Add(printname, portname);
                    // True means this call found at least one USB line, not merely that the
                    // dictionary holds entries.
                    success = true;
                }
            }
            return success;
        }

        public List<string> GetComPortNames()
        {
            Process proc = new Process();
            proc.StartInfo.FileName = "cmd";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.Arguments = "/c mode";//执行命令
            proc.StartInfo.RedirectStandardOutput = true;

            proc.Start();
            string strUseCombo = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            var lines = strUseCombo.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            var ports = new List<string>();
            foreach (var item in lines)
            {
                // Keeps the text before the first colon of any line that contains COM.
                string crud = item.Split(':')[0];                  
                if (crud.Contains("COM"))
                {
                    ports.Add(crud);
                }                    
            }
            return ports;
        }
    }
}
