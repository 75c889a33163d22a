/*
 * The client's run-time context: where it keeps its files, who and what device is signed in, and
 * the sign-in texts the server sends for this tenant. It sits in namespace Business, so code in
 * Business.* reaches it before System.AppContext. Current keeps small named values for the run
 * (see Store.StoreKey).
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Business.Cache;

namespace Business
{
    public static class AppContext
    {
        private static string identifier;

        public static AppContextStore Current { get; } = new AppContextStore();

        /// <summary>
        /// Folder the program runs from.
        /// </summary>
        public static string BaseDirectory => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Per-user folder of the client's own files.
        /// </summary>
        public static string LocalAppPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FilmDesigner");

        /// <summary>
        /// Folder of the signed-in user's files (userdata.dat, userlogin.dat); created on first use.
        /// </summary>
        public static string UserData => Directory.CreateDirectory(Path.Combine(LocalAppPath, "UserData")).FullName;

        /// <summary>
        /// Folder prefix, with its separator, of the downloaded cover images.
        /// </summary>
        public static string CoverImage => Directory.CreateDirectory(Path.Combine(LocalAppPath, "Cover")).FullName + Path.DirectorySeparatorChar;

        /// <summary>
        /// Display name of the signed-in account.
        /// </summary>
        public static string Name { get; set; }

        public static AppUserInfo UserInfo { get; } = new AppUserInfo();

        /// <summary>
        /// First IPv4 address of this machine, or an empty string.
        /// </summary>
        public static string Ip
        {
            get
            {
                try
                {
                    return Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? string.Empty;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Identifies this device to the server: the system disk's serial number, or the machine
        /// name where the disk cannot be read.
        /// </summary>
        public static string Identifier
        {
            get
            {
                if (identifier == null)
                {
                    var disk = AppBaseCache.Instance.GetDiskId();
                    identifier = string.IsNullOrEmpty(disk) ? Environment.MachineName : disk;
                }
                return identifier;
            }
        }

        /// <summary>
        /// MD5 of Identifier as 32 lower-case hex digits.
        /// </summary>
        public static string Md5Identifier
        {
            get
            {
                using (var md5 = MD5.Create())
                {
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(Identifier)).Select(b => b.ToString("x2")));
                }
            }
        }

        #region sign-in texts of the tenant
        public static string ClientKefuGuideMsg { get; set; }
        public static string FixDataMsg { get; set; }
        public static string MinGuideMsg { get; set; }
        public static string MaxGuideMsg { get; set; }
        public static string BeizhuGuideMsg { get; set; }
        public static string BuyQRMsg { get; set; }
        public static string GrantLicenceMsg { get; set; }
        public static string DeviceBindingMsg { get; set; }
        public static string OfflineMsg { get; set; }
        public static string KefuPhone { get; set; }
        public static string PhoneDesignerQqGroup { get; set; }
        public static string KefuWorkingGuidePageImg { get; set; }
        public static string KefuWorkingGuidePage { get; set; }
        public static string NoAuthMsg { get; set; }
        #endregion
    }

    /// <summary>
    /// Named values kept for the run, such as the remembered sign-in.
    /// </summary>
    public class AppContextStore
    {
        private readonly ConcurrentDictionary<string, object> items = new ConcurrentDictionary<string, object>();

        public void SetItem(string key, object value)
        {
            items[key] = value;
        }

        public object GetItem(string key)
        {
            return items.TryGetValue(key, out var value) ? value : null;
        }
    }

    /// <summary>
    /// The signed-in user's client details.
    /// </summary>
    public class AppUserInfo
    {
        public string ClientName { get; set; }
        public string LoginTime { get; set; }
        public string BlankDesigner { get; set; }
        public string CustomDesigner { get; set; }
        public string ExperienceUrl { get; set; }
    }

    /// <summary>
    /// Keys of the values kept in AppContext.Current.
    /// </summary>
    public static class Store
    {
        public static class StoreKey
        {
            /// <summary>
            /// "{user},{MD5 of the password}" of the last sign-in.
            /// </summary>
            public const string LoginInfo = "LoginInfo";
        }
    }
}
