/*
 * DetailBll fetches the app detail by posting the current feature weights. ExperienceVersionMarker
 * persists the experience/standard version choice as the presence of a marker file. GetDetail
 * rebuilds AppSession.FeatureWeights from TagProvider on every call and may first overwrite the
 * account's version. The marker content is DPAPI-protected, but reads only test whether the file
 * exists, so the written bytes never affect the result.
 */
using Business.Entity.Detail;
using Common;
using Common.Http;
using Common.Model;
using Common.Provider;
using Common.UIFrame.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Business.Bll
{
    public class DetailBll
    {
        private static readonly DetailBll cache = new DetailBll();
        public static DetailBll Instance => cache;

        public DetailEntity GetDetail(string version = "")
        {

            var result = new Common.Model.Result<DetailEntity>();
            Task.Current.Run(() =>
            {
                // An empty version (the default) leaves the stored account version as it is; any
                // other value overwrites it before the request.
                if (version != "")
                {
                    AppSession.Account.User.Version.Value = version;
                }
                // Replaces the shared AppSession.FeatureWeights on every call. Other readers see
                // the newly computed weights even if the request that follows fails.
                AppSession.FeatureWeights = new FeatureWeights
                {
                    season = TagProvider.Instance.SeasonWeights(),
                    styling = TagProvider.Instance.StyleWeights(),
                    comfort = TagProvider.Instance.ComfortWeights(),
                    personality = TagProvider.Instance.PersonalityWeights(),
                    body = TagProvider.Instance.BodyWeights(),
                };
                result = Apis.AppDetail.
                    Post<DetailEntity>(AppSession.FeatureWeights);

            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }
    }

    /// <summary>
    /// 在个人信息「版本」单选状态里持久化标志（与各版本 App 隔离）。
    /// 体验版 = 标志文件「应当存在」；标准版 = 文件「应当不存在」。
    /// </summary>
    public static class ExperienceVersionMarker
    {
        private const string MarkerFileName = ".hcut-experience";
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("comfort.app.experience.marker:v1");

        /// <summary>
        /// 切换「版本」单选时调用：体验=写文件、标准=删文件。
        /// 写入失败时返回 false 供上层把单选回弹。
        /// </summary>
        public static bool Update(bool enabled)
        {
            // Writes go only to LocalAppPath. A marker in BaseDirectory, which IsEnabled also
            // checks, is never removed here.
            var path = GetWritePath();
            var oldPath = path == null ? null : path + ".old";
            // True when the main marker is absent but its .old backup exists.
            var oldWasExperience = path != null && !File.Exists(path) && File.Exists(oldPath);
            // Prefers the main marker, then the backup. oldValue therefore holds the bytes to put
            // back if a later step fails, and stays null when neither file exists.
            var file = path == null ? null : File.Exists(path) ? path : File.Exists(oldPath) ? oldPath : null;
            var oldValue = file == null ? null : File.ReadAllBytes(file);
            // Only IOException is handled below. UnauthorizedAccessException, or a
            // CryptographicException from Protect, passes to the caller unchanged.
            try
            {
                if (enabled)
                {
                    var dir = Path.GetDirectoryName(path);
                    if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                    // Encrypts a fixed payload for the current Windows user, with Entropy as extra
                    // input. Since IsEnabled never decrypts, only the file's existence matters.
                    var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(GetPayload()), Entropy, DataProtectionScope.CurrentUser);
                    File.WriteAllBytes(path, data);
                    // Removing the backup after a successful write leaves a single marker file.
                    if (File.Exists(oldPath)) File.Delete(oldPath);
                    return true;
                }
                // Disabling keeps the previous bytes in the .old backup. If the main file existed,
                // its bytes are copied there. If only the backup existed, its bytes are written to
                // the main path, which the next step deletes again, so the backup stays.
                if (oldValue != null)
                {
                    if (oldWasExperience)
                        File.WriteAllBytes(path, oldValue);
                    else
                        File.WriteAllBytes(oldPath, oldValue);
                }
                if (path != null && File.Exists(path)) File.Delete(path);
                return true;
            }
            catch (IOException)
            {
                // With no earlier marker there is nothing to restore, so the failure is reported
                // to the caller.
                if (file == null) return false;
                if (enabled)
                    // 写入过程中文件可能已被截断，优先删除损坏的体验状态；
                    // 删除成功即把单选弹回「标准版」；删除也失败时再尝试恢复原始内容。
                    try
                    {
                        if (File.Exists(path)) File.Delete(path);
                        return false;
                    }
                    catch (IOException)
                    {
                        // Reached only when deleting the partial file also failed. Rewriting the
                        // previous bytes leaves a marker present, so true reports that experience
                        // mode still holds.
                        try { File.WriteAllBytes(path, oldValue); return true; }
                        catch (IOException) { return false; }
                    }
                // 标准恢复失败同样需要把旧标志迁回原位。
                if (!oldWasExperience)
                    try
                    {
                        // Copies the saved bytes into the backup and then removes the main marker.
                        // Even when both steps succeed, the method reports false.
                        File.WriteAllBytes(oldPath, oldValue);
                        if (path != null && File.Exists(path)) File.Delete(path);
                    }
                    catch (IOException) { return false; }
                return false;
            }
        }

        /// <summary>判读：文件存在即体验（默认否）。内容可能是密文，因此只判存在。</summary>
        public static bool IsEnabled()
        {
            // Checks BaseDirectory before LocalAppPath and returns at the first hit; a marker in
            // either place counts.
            foreach (var path in GetCandidatePaths())
                if (File.Exists(path)) return true;
            return false;
        }

        /// <summary>标志文件的写入路径。</summary>
        private static string GetWritePath() => Path.Combine(AppContext.LocalAppPath, MarkerFileName);

        private static IEnumerable<string> GetCandidatePaths()
        {
            var dirs = new List<string> { AppContext.BaseDirectory, AppContext.LocalAppPath };
            foreach (var dir in dirs)
            {
                // 历史「.old」文件不参与判读。
                yield return Path.Combine(dir, MarkerFileName);
            }
        }

        private static string GetPayload() => "experience";

        private static void Delete(string path)
        {
            try { if (path != null && File.Exists(path)) File.Delete(path); }
            catch { /* 忽略清理失败 */ }
        }
    }
}
