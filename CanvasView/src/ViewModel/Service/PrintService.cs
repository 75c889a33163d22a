/*
 * Lists plotter connections by running console commands and parsing their text output:
 * GetUsbPrinters fills usbNameAndPath with device paths for printers on USB ports, and
 * GetComPortNames returns serial port names. Write sends the device bytes to the chosen port: a
 * COMn port through SerialPort with the client's serial settings, any other port (\\.\USBnnn, or a
 * device path such as a pty) written as a file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Business.Entity.Customer;
using Microsoft.Win32.SafeHandles;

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
                // text before the last space-separated token and the path is that token after
                // \\.\, so "Roll Plotter 7   USB001" maps "Roll Plotter 7" to \\.\USB001.
                if (item.Contains("USB"))
                {
                    var line = item.Trim();
                    int last = line.LastIndexOf(' ');
                    string printname = last < 0 ? line : line.Substring(0, last).Trim();
                    var portname = $"\\\\.\\{line.Substring(last + 1)}";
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
                // Keeps the port name of any line that names one ("Status for device COM3:").
                var crud = Regex.Match(item, @"\bCOM\d+\b");
                if (crud.Success)
                {
                    ports.Add(crud.Value);
                }                    
            }
            return ports;
        }

        /// <summary>
        /// Writes the bytes to the port and closes it. A serial port takes the client's settings
        /// (when set: baud rate, data bits, stop bits, handshake, RTS/DTR, write buffer, chunk size;
        /// else 9600 8N1).
        /// </summary>
        public void Write(string port, byte[] data, CustomerClientInfo info)
        {
            info = info ?? new CustomerClientInfo();
            if (Regex.IsMatch(port, @"^COM\d+$", RegexOptions.IgnoreCase))
            {
                using (var serial = new SerialPort(port, info.BaudRate > 0 ? info.BaudRate : 9600, Parity.None, info.DataBits > 0 ? info.DataBits : 8, info.StopBit > 0 ? (StopBits)info.StopBit : StopBits.One))
                {
                    serial.Handshake = (Handshake)info.Handshake;
                    serial.RtsEnable = info.RTSEnable == 1;
                    serial.DtrEnable = info.DTREnable == 1;
                    if (info.BuffWrite > 0) serial.WriteBufferSize = info.BuffWrite;
                    serial.Open();
                    int chunk = info.DataChunck > 0 ? info.DataChunck : data.Length;
                    for (int i = 0; i < data.Length; i += chunk)
                        serial.Write(data, i, Math.Min(chunk, data.Length - i));
                }
                return;
            }
            // FileStream refuses "\\.\" device names: those are opened by CreateFile. Another path
            // (a pty) stays open to its reader meanwhile.
            using (var stream = port.StartsWith(@"\\.\") ? new FileStream(OpenDevice(port), FileAccess.Write) : new FileStream(port, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                stream.Write(data, 0, data.Length);
            }
        }

        private static SafeFileHandle OpenDevice(string port)
        {
            var handle = CreateFile(port, 0x40000000, 0, IntPtr.Zero, 3, 0, IntPtr.Zero);
            if (handle.IsInvalid)
                throw new IOException(port, Marshal.GetHRForLastWin32Error());
            return handle;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string name, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);
    }
}
