/*
 * What the sign-in window asks before it lets the user log in: whether this version must be
 * updated first (the app detail from the service), its background pictures (none ship, so the
 * window shows none), the copyright line (appSettings Copyright) and whether a session is already
 * held (then the window goes straight on to the shell).
 */
using Business.Bll;
using Business.Cache;
using Core.Kernel;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Task = System.Threading.Tasks.Task;

namespace Frame.Service
{
    public static class AppVersionService
    {
        public static string CurrentVersion => Assembly.GetEntryAssembly()?.GetName().Version.ToString() ?? string.Empty;

        /// <summary>
        /// True when the service names a newer version that must be installed.
        /// </summary>
        public static Task<bool> GetVersionForUpdate()
        {
            return Task.Run(() =>
            {
                try
                {
                    var detail = DetailBll.Instance.GetDetail();
                    return detail != null && detail.isForce && !string.IsNullOrEmpty(detail.version) && detail.version != CurrentVersion;
                }
                catch (Exception ex)
                {
                    LW.WriteLog("update check failed: " + ex.Message);
                    return false;
                }
            });
        }

        public static Task<BitmapImage> GetLeftImg() => Task.FromResult<BitmapImage>(null);

        public static Task<BitmapImage> GetRightImg() => Task.FromResult<BitmapImage>(null);

        public static Task<string> GetCopyright() => Task.FromResult(CustomConfigurationManager.AppSettings["Copyright"] ?? string.Empty);

        /// <summary>
        /// True while a login of this run is still held (e.g. the window was opened again).
        /// </summary>
        public static Task<bool> GetAppMode() => Task.FromResult(AccountInfoCache.Instance.LoginInfo != null);
    }
}
