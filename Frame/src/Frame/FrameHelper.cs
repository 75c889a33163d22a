/*
 * Small helpers the Frame screens share: input format checks (FrameHelper, RegexUtil), the
 * non-modal tip line (TopTip) and the modal message boxes (MessageHelper, MessageBoxEx), screen
 * texts (FrameLanguage), the session's region cache (Session) and the trace log (LW).
 */
using Business.Entity;
using LanguageResource;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Frame
{
    public static class FrameHelper
    {
        /// <summary>An 11-digit mobile number starting with 1.</summary>
        public static bool IsMobile(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^1\d{10}$");
        }

        public static bool IsEmail(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }

    public static class RegexUtil
    {
        public static bool isNum(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^\d+$");
        }
    }

    public static class FrameLanguage
    {
        public static string GetLanguage(string key)
        {
            return LanguageHelper.GetString(key);
        }
    }

    /// <summary>
    /// The tip line of the current window: ShowTips puts the text (looked up as a language key) in
    /// Text, which the windows bind to; it clears itself after a few seconds.
    /// </summary>
    public static class TopTip
    {
        private static string text;
        private static System.Threading.Timer clear;

        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        public static string Text
        {
            get => text;
            private set
            {
                text = value;
                StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(nameof(Text)));
            }
        }

        public static void ShowTips(string key)
        {
            Text = LanguageHelper.GetString(key);
            clear?.Dispose();
            clear = new System.Threading.Timer(s => Text = string.Empty, null, 4000, System.Threading.Timeout.Infinite);
        }
    }

    public static class MessageHelper
    {
        /// <summary>An error is shown on the tip line and written to the log.</summary>
        public static void Error(string message, Exception ex)
        {
            LW.WriteLog(message + " " + ex?.Message);
            TopTip.ShowTips(message);
        }
    }

    /// <summary>A message the user confirms with OK (App shows it in a modal box).</summary>
    public class MessageBoxEx
    {
        /// <summary>How the message is shown: the tip line until App sets the modal box.</summary>
        public static Action<string> Show = TopTip.ShowTips;

        private readonly string message;

        public MessageBoxEx(string message)
        {
            this.message = message;
        }

        public void ShowOk()
        {
            Show(LanguageHelper.GetString(message));
        }
    }

    /// <summary>The result of a service call: TagInt1 is 1 on success, else the error code.</summary>
    public class DataResult
    {
        public int TagInt1 { get; set; }

        public object Content { get; set; }
    }

    /// <summary>Error codes of the account service (the codes its replies carry).</summary>
    public static class MessageDefine
    {
        public const int login_data_empty = 20;
        public const int aut_register_password_is_wrong = 21;
        public const int login_not_activated = 22;
        public const int login_data_firstName = 23;
        public const int login_data_lastName = 24;
        public const int login_user_rp = 25;
        public const int login_user_ba = 26;
        public const int login_company_be = 27;
        public const int login_user_if = 28;
        public const int login_error_total = 29;
        /// <summary>The device is not authorised for the account: a device code is needed.</summary>
        public const int login_device_unauthorized = 30;
        public const int register_company_nf = 31;
        public const int licence_file_des_error = 32;
        public const int license_time_error = 33;
        public const int license_count_error = 34;
        public const int result_data_notfound = 35;
    }

    /// <summary>Values kept for the session (the region list of the register form).</summary>
    public static class Session
    {
        private static ObservableCollection<Region> regions;

        public static ObservableCollection<Region> GetRegion() => regions;

        public static void SetRegion(ObservableCollection<Region> value) => regions = value;
    }

    public static class LW
    {
        public static void WriteLog(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message);
        }
    }
}
