/*
 * Looks for software that could take a plot job before it reaches the device, checks three sources
 * in a fixed order and reports only the first hit. Detect first scans running processes against
 * MetaBlacklist. It then scans the print driver names that WMI reports against DriverBlacklist,
 * and finally the TCP/IP printer ports whose names contain the target port. Each finding comes
 * back as a PortSecurityDetection that pairs a type tag with a display name built by
 * FormatProcessName or FormatDriverName, and null means no check matched. The WMI steps swallow
 * every exception, so an unreadable WMI source counts as no hit rather than an error.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using LanguageResource;

namespace CanvasView.ViewModel
{
    /// <summary>
    /// Immutable result of Detect. Type is one of the tags Port_Occupied, Driver_Occupied or
    /// Virtual_Port, and Name is the formatted process, printer or port text that triggered it.
    /// </summary>
    internal class PortSecurityDetection
    {
        private readonly string _type;
        private readonly string _name;

        public PortSecurityDetection(string type, string name)
        {
            _type = type;
            _name = name;
        }

        public string Type => _type;

        public string Name => _name;
    }

    /// <summary>
    /// Detects security software occupying a print port before the app writes to it.
    /// The checker intentionally works from process, driver, and file hints
    /// instead of hard-coding a single product family.
    /// </summary>
    internal partial class PortSecurityChecker
    {
        /// <summary>
        /// Substrings matched against normalized process file names, window titles and version-info
        /// fields; an entry found anywhere inside a field is enough, so a short entry matches any
        /// field that merely contains it.
        /// </summary>
        private static readonly string[] MetaBlacklist = new string[]
        {
            "3000",
            "PDF",
            "XPS",
            "Microsoft Print to PDF",
            "Microsoft XPS Document Writer",
            "Fax",
            "OneNote",
            "Send To OneNote",
            "Foxit Reader PDF Printer",
            "Foxit PhantomPDF PDF Printer",
            "Nuance PDF",
            "Adobe PDF",
            "CutePDF Writer",
            "doPDF",
            "FinePrint",
            "PDFCreator",
            "novaPDF",
            "Bullzip PDF Printer",
            "A-PDF",
            "Terminee-PDF",
            "AutoCAD PDF (AutoSPOOL)",
            "AutoCAD PDF (Color Dependent)",
            "AutoCAD PDF (Monochrome)",
            "AutoCAD PDF (General Documentation)",
            "AutoCAD PDF (High Quality Print)",
            "AutoCAD PDF (Web and Mobile)",
            "AutoCAD PDF Full GS (AutoSPOOL)",
            "DWG To PDF.pc3",
            "Eaton CAM500 ToGerber Print Driver",
            "MasterCAM 9 DXF Tools",
            "SolidWorks eDrawings Printer",
            "Solid Converter PDF",
            "PDF24",
            "PDF Complete",
            "BullZip",
            "ImageXPress PDF",
            "iText",
            "piratePDF",
            "TOPIC PDF",
            "QtCreatorPDF",
            "whPDF",
            "POP PDF",
            "Print2PDF",
            "PrimoPDF",
            "Virtual PDF Printer",
            "Soda PDF",
            "Nitro PDF",
            "Neevia Document Converter Pro",
            "Amazon Kindle Instant Print for PDF",
            "TrueScreen Print To Video Driver",
            "CheckPlus Driver",
            "My Video Cap Env",
            "MobileSentry Video Driver",
            "InstantSecure Env",
            "pcTV Capture",
            "VSOGSLogonPrint",
            "VSOEventLogPrint",
            "Send to Miro Video Converter",
            "Enregistreur de vidéos CheckPlus",
            "CheckPlus Video-Grabber",
            "Jylwlwpt",
            "DOCUSHARE GENERIC POSTSCRIPT",
            "FreePDF",
            "DWG To DXF",
            "screen recorder print driver",
            "PC-PressPDF",
            "Universal Document Converter"
        };

        /// <summary>
        /// Substrings matched case-insensitively against printer driver names from WMI; every entry
        /// is compared literally, with no environment-variable expansion.
        /// </summary>
        private static readonly string[] DriverBlacklist = new string[]
        {
            "agupdate.dll",
            "Secure Delete Printer",
            "ec8665f9.dll",
            "aifdrvr.dll",
            "aifdrvrx64.dll",
            "aifdrvrarm64.dll",
            "rtdevcix64.dll",
            "rtdevci.dll",
            "pdfre.dll",
            "DCPPdf.dll",
            "vpcpy.dll",
            "vscrcpys.dll",
            "%VSOLDIR%\\vscscrpy.dll",
            "VSOLPorts2k",
            "apdevs.dll",
            "apdevx64.dll",
            "armdriverc.dll",
            "oswis.dll",
            "secdrvrx64.dll",
            "Tdarmpy.dll"
        };

        /// <summary>
        /// Runs the checks in the order process, driver, virtual port and returns at the first
        /// non-blank name, so a later finding is never reported while an earlier one matches.
        /// targetPortName only feeds the last check; when it is null or blank, only processes and
        /// drivers are examined.
        /// </summary>
        public static PortSecurityDetection Detect(string targetPortName = null)
        {
            string name = FindMonitorProcess();
            if (!string.IsNullOrWhiteSpace(name))
            {
                return new PortSecurityDetection("Port_Occupied", name);
            }

            string driver = FindCaptureDriver();
            if (!string.IsNullOrWhiteSpace(driver))
            {
                return new PortSecurityDetection("Driver_Occupied", driver);
            }

            string virtualPort = FindVirtualPort(targetPortName);
            if (!string.IsNullOrWhiteSpace(virtualPort))
            {
                return new PortSecurityDetection("Virtual_Port", virtualPort);
            }

            return null;
        }

        /// <summary>
        /// Walks every running process and returns at the first match, testing each process in two
        /// tiers: first its normalized file name and main window title, then, only if neither hits,
        /// the product name, file description and original file name from its version info.
        /// </summary>
        private static string FindMonitorProcess()
        {
            var processes = Process.GetProcesses();
            foreach (var item in processes)
            {
                string processName = ReadProcessFileName(item);
                string primaryName = FormatProcessName(processName, Read(() => item.ProcessName));
                string windowTitle = ReadProcessMainWindowTitle(item);
                // List entries are compared with String.Contains, which is ordinal and
                // case-sensitive, so a hit depends on the normalized text keeping the same letter
                // case as the list.
                string normalizedProcessName = LanguageHelper.NormalizeName(processName);
                string normalizedWindowTitle = LanguageHelper.NormalizeName(windowTitle);
                if ((!string.IsNullOrWhiteSpace(normalizedProcessName) && MetaBlacklist.Any(k => normalizedProcessName.Contains(k))) ||
                    (!string.IsNullOrWhiteSpace(normalizedWindowTitle) && MetaBlacklist.Any(k => normalizedWindowTitle.Contains(k))))
                {
                    // If primaryName is blank this returns null, which ends the process scan and
                    // lets Detect continue with the driver check.
                    return FormatProcessName(primaryName, null);
                }

                string productName = ReadProcessProductName(item);
                string fileDesc = ReadProcessFileDescription(item);
                string originalFilename = ReadProcessOriginalFilename(item);
                if (MetaBlacklist.Any(k =>
                    (!string.IsNullOrWhiteSpace(productName) && LanguageHelper.NormalizeName(productName).Contains(k)) ||
                    (!string.IsNullOrWhiteSpace(fileDesc) && LanguageHelper.NormalizeName(fileDesc).Contains(k)) ||
                    (!string.IsNullOrWhiteSpace(originalFilename) && LanguageHelper.NormalizeName(originalFilename).Contains(k))))
                {
                    // Reports the match as primary name and original file name, collapsed to one
                    // part when they agree or one is blank.
                    return FormatProcessName(primaryName, originalFilename);
                }
            }
            return null;
        }

        /// <summary>
        /// Joins two names for display. A blank primary gives the secondary or null, and a blank or
        /// case-insensitively equal secondary gives the primary alone. Otherwise both are joined:
        /// ("tool", "TOOL") gives "tool", ("tool", "tool64.exe") gives "tool / tool64.exe", (" ",
        /// null) gives null.
        /// </summary>
        private static string FormatProcessName(string primaryName, string secondaryName)
        {
            if (string.IsNullOrWhiteSpace(primaryName))
            {
                return string.IsNullOrWhiteSpace(secondaryName) ? null : secondaryName;
            }

            if (string.IsNullOrWhiteSpace(secondaryName) ||
                string.Equals(primaryName, secondaryName, StringComparison.OrdinalIgnoreCase))
            {
                return primaryName;
            }

            return primaryName + " / " + secondaryName;
        }

        /// <summary>
        /// Searches two WMI classes in turn for a driver that contains any DriverBlacklist entry
        /// (first the installed drivers' files, then the printers' driver names) and returns the
        /// first hit as the driver's or printer's name and what matched. Each query sits in its own try
        /// block, so a failure in the first still lets the second run, and null means neither
        /// matched or both failed.
        /// </summary>
        private static string FindCaptureDriver()
        {
            try
            {
                using (var service = new System.Management.ManagementClass("Win32_PrinterDriver"))
                using (var drivers = service.GetInstances())
                {
                    foreach (var worker in drivers)
                    {
                        string driver = string.Join(";", new[] { worker["DriverPath"], worker["ConfigFile"], worker["DataFile"] }.Select(Convert.ToString)
                            .Concat(worker["DependentFiles"] as string[] ?? new string[0]).Where(f => !string.IsNullOrWhiteSpace(f)));
                        if (string.IsNullOrWhiteSpace(driver))
                        {
                            continue;
                        }

                        if (DriverBlacklist.Any(name => driver.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0))
                        {
                            return FormatDriverName(Convert.ToString(worker["Name"]), driver);
                        }
                    }
                }
            }
            catch
            {
                // WMI may be unavailable in locked-down environments. Printing should not depend on this diagnostic path.
            }
            // The second pass over installed printers only runs when the first pass returned
            // nothing.
            try
            {
                using (var service = new System.Management.ManagementClass("Win32_Printer"))
                using (var drivers = service.GetInstances())
                {
                    foreach (var worker in drivers)
                    {
                        string driverName = Convert.ToString(worker["DriverName"]);
                        if (string.IsNullOrWhiteSpace(driverName))
                        {
                            continue;
                        }

                        if (DriverBlacklist.Any(k => driverName.IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0))
                        {
                            return FormatDriverName(Convert.ToString(worker["Name"]), driverName);
                        }
                    }
                }
            }
            catch
            {
                // Keep this helper fail-safe.
            }

            return null;
        }

        /// <summary>
        /// Unlike FormatProcessName, a blank displayName returns serviceName as is; both callers
        /// pass a non-blank driver name, so the result here always has text.
        /// </summary>
        private static string FormatDriverName(string displayName, string serviceName)
        {
            if (string.IsNullOrWhiteSpace(displayName))
            {
                return serviceName;
            }

            if (string.IsNullOrWhiteSpace(serviceName) ||
                string.Equals(displayName, serviceName, StringComparison.OrdinalIgnoreCase))
            {
                return displayName;
            }

            return displayName + " / " + serviceName;
        }

        /// <summary>
        /// Returns a hit only when a TCP/IP printer port name contains the target, ignoring case,
        /// and has a protocol value of 1 (Raw) or 2 (LPR). Because the test is a contains test, a target of
        /// PORT1 also matches PORT10.
        /// </summary>
        private static string FindVirtualPort(string portName)
        {
            try
            {
                // Null becomes empty and surrounding spaces are trimmed, so a blank target returns
                // before any WMI query.
                string normalizedPortName = (portName ?? "").Trim();
                if (string.IsNullOrWhiteSpace(normalizedPortName))
                {
                    return null;
                }

                using (var service = new System.Management.ManagementClass("Win32_TCPIPPrinterPort"))
                using (var ports = service.GetInstances())
                {
                    foreach (var port in ports)
                    {
                        string name = Convert.ToString(port["Name"]);
                        if (string.IsNullOrWhiteSpace(name) ||
                            name.IndexOf(normalizedPortName, StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            continue;
                        }

                        // int.TryParse leaves 0 when Protocol is missing or not numeric; any value
                        // other than 1 or 2 moves on to the next matching port.
                        int protocol = 0;
                        int.TryParse(Convert.ToString(port["Protocol"]), out protocol);
                        if (protocol == 1 || protocol == 2)
                        {
                            return protocol == 1
                                ? name + " / Raw"
                                : name + " / LPR";
                        }
                    }
                }
            }
            catch
            {
                // Port diagnostics are advisory.
            }

            return null;
        }
    }
}
