/*
 * Keeps one shared cache of app settings and the current user. LoadDataIfNull checks through WMI
 * that the disk volume id and the OS name can be read, then fetches settings over HTTP with
 * LoadData and writes the local disk id into them with SetDiskInfo. ToUser builds AppUser from a
 * claim.
 */
using Business.CacheModel;
using Common;
using Common.UIFrame.Utils;
using System;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using Core.Domain;
using System.IdentityModel.Tokens.Jwt;

namespace Business.Cache
{
    public class AppBaseCache
    {
        #region 单例模式

        private static readonly AppBaseCache baseInfoCache = new AppBaseCache();
        /// <summary>
        /// The empty static constructor makes the runtime initialize baseInfoCache exactly when the
        /// class is first used, not at an earlier moment of its choosing.
        /// </summary>
        static AppBaseCache() { }

        private AppBaseCache() { }

        public static AppBaseCache Instance
        {
            get { return baseInfoCache; }
        }

        #endregion

        private AppBaseInfo baseinfo;

        private AppUser appUser;

        public AppBaseInfo BaseInfo
        {
            get
            {
                return baseinfo;
            }
        }

        public AppUser AppUser
        {
            get
            {
                return appUser;
            }
            set
            {
                appUser = value;
            }
        }

        public AppUser GetAppUser()
        {
            return appUser;
        }


        public string OperatingSystem
        {
            get
            {
                try
                {
                    ManagementObjectSearcher mos = new ManagementObjectSearcher(@"select * from Win32_OperatingSystem");
                    foreach (ManagementObject mo in mos.Get())
                    {
                        // Returns the first result's Name cut at the first '|', dropping the text
                        // after it.
                        return mo["Name"].ToString().Split('|')[0];
                    }
                    // Falls back to "unkone" when the query returns nothing or throws, so this
                    // getter never returns null.
                    return "unkone";
                }
                catch (Exception ex)
                {
                    return "unkone";
                }
            }
        }

        #region 无主硬盘

        /// <summary>
        /// 取得设备硬盘的卷标号
        /// </summary>
        /// <returns></returns>
        public string GetDiskId()
        {
            try
            {
                //you need to grant correct permissions or run as administrator!
                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"C:\"");
                // Get loads the object's properties; any failure, including a missing value, lands
                // in the catch and yields an empty string.
                disk.Get();
                return disk.GetPropertyValue("VolumeSerialNumber").ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion

        public AppBaseInfo GetAppBaseInfo()
        {
            return baseinfo;
        }

        public void LoadData()
        {
            var response = MyWebRequest.HttpGet(Apis.Host + "/ac/Handler/appBaseInfoHandler?userName=appclient");
            // Replaces baseinfo with the parsed response body; errors from the request or from
            // parsing are not caught here and reach the caller.
            baseinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<AppBaseInfo>(response);
        }

        public void SetDiskInfo()
        {
            this.baseinfo.DiskId = GetDiskId();
        }


        public void LoadDataIfNull()
        {
            if (null == BaseInfo)
            {
                // Each failed check shows a message and returns, leaving BaseInfo null so that a
                // later call tries again.
                if (string.IsNullOrEmpty(this.GetDiskId()))
                {
                    CustomMessageBox.Confirm("读取硬盘失败,请检查硬盘权限后再进行试！");
                    return;
                }
                if (string.IsNullOrEmpty(this.OperatingSystem))
                {
                    CustomMessageBox.Confirm("读取OS失败,请检查硬盘权限后再进行试！");
                    return;
                }
                LoadData();
                // Must run after LoadData because it writes into the object LoadData creates; it
                // overwrites any DiskId from the response and queries the disk a second time.
                SetDiskInfo();
            }
        }

        public void ToUser(AppClaim claim)
        {
            // With a null claim, or a claim without AppBaseInfo, AppUser keeps its previous value.
            if (null != claim && null != claim.AppBaseInfo)
            {
                AppUser = new AppUser()
                {
                    DepartmentID = claim.DepartmentID,
                    UpDepartment = claim.UpDepartment,
                    UserName = claim.UserName,
                    UserExName = claim.UserExName,
                    UpCompany = claim.UpCompany,
                    UserID = claim.UserID.ToString(),
                    UpDepartmentName = claim.UpDepartmentName,
                    DepartmentName = claim.DepartmentName,
                    UpCompanyName = claim.UpCompanyName,
                    Area = claim.Area
                };
            }
        }
    }
}
