/*
 * The client's log. Every entry is appended as one line to a file per day under the user's
 * local application folder (FilmDesigner\Logs\yyyyMMdd.log). LogHelper, Logger and WriteLog are
 * the names the parts write through; all of them land in the same file. Writing never throws.
 */
using System;
using System.IO;

namespace Common
{
    public static class LogHelper
    {
        private static readonly object gate = new object();

        /// <summary>
        /// Folder of the log files.
        /// </summary>
        public static string LogDirectory { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FilmDesigner", "Logs");

        public static void Debug(string message)
        {
            Write("DEBUG", message, null);
        }

        public static void Error(string message, Exception ex)
        {
            Write("ERROR", message, ex);
        }

        public static void WriteErr(string message, Exception ex)
        {
            Write("ERROR", message, ex);
        }

        internal static void Write(string level, string message, Exception ex)
        {
            try
            {
                lock (gate)
                {
                    Directory.CreateDirectory(LogDirectory);
                    var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{(ex == null ? "" : Environment.NewLine + ex)}";
                    File.AppendAllText(Path.Combine(LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static class Logger
    {
        public static void Info(string message)
        {
            LogHelper.Write("INFO", message, null);
        }
    }

    public static class WriteLog
    {
        /// <summary>
        /// Writes text on behalf of the named source at the given time.
        /// </summary>
        public static void Write(string name, DateTime time, string text)
        {
            LogHelper.Write("INFO", $"{name} {time:yyyy-MM-dd HH:mm:ss} {text}", null);
        }
    }
}
