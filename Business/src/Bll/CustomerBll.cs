/*
 * Loads the signed-in customer's profile and tenant data. GetCustomerInfo posts the device
 * identifier. On success it downloads the cover image to a fixed local file and then calls
 * GetTenant, so one call makes three requests in sequence. CustomerDownload posts the session's
 * three download menu flags and returns the server's DownloadData.
 */
using Business.Entity;
using Business.Entity.Customer;
using Common;
using Common.Http;
using Common.IO;
using Common.Model;
using Common.Provider;
using Common.UIFrame.Utils;
using Newtonsoft.Json;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Windows;

namespace Business.Bll
{
    public class CustomerBll
    {

        private static readonly CustomerBll cache = new CustomerBll();
        public static CustomerBll Instance => cache;

        /// <summary>
        /// 用户信息
        /// </summary>
        /// <returns></returns>
        public CustomerInfoEntity GetCustomerInfo()
        {
            var result = new Result<CustomerInfoEntity>();
            Task.Current.Run(() =>
            {
                var data = new
                {
                    identifier = AppContext.Identifier
                };
                result = Apis.GetCustomerInfo.
                    Post<CustomerInfoEntity>(data);
            })
            .AsyncWait(s => result.Message = s);
            if (result != null && result.Data != null)
            {
                var CoverImage = result.Data.CoverImage;
                // BaseDomain and CoverImage are joined as-is, so any separator between them must
                // already be in the server values.
                string url = result.Data.BaseDomain + CoverImage;
                // The file name is fixed, so each call overwrites the same Portrait.png under
                // AppContext.CoverImage.
                string CoverImagePath = AppContext.CoverImage + "Portrait" + ".png";
                Task.Current.Run(() =>
                {
                    Downloader.Instance.GetFile(url, CoverImagePath);
                })
                .AsyncWait(s => result.Message = s);
                // The path is set whether or not the download succeeded; a failed download only
                // leaves a message in result.Message.
                result.Data.CoverImagePath = CoverImagePath;
                result.Data.ClientInfo = GetTenant();
            }
            return result.Data;
        }

        /// <summary>
        /// 下载资料
        /// </summary>
        /// <returns></returns>
        public DownloadData CustomerDownload()
        {
            var result = new Result<DownloadData>();
            Task.Current.Run(() =>
            {
                // Sends the three download permissions from AppSession.MenuDefine, so that menu
                // definition must be loaded before this is called.
                var data = new
                {
                    menuDownload = AppSession.MenuDefine.Download,
                    materialDownload = AppSession.MenuDefine.MaterialDownload,
                    videoDownload = AppSession.MenuDefine.VideoDownload
                };
                result = Apis.customerdownload.
                        Post<DownloadData>(data);

            })
           .AsyncWait(s => result.Message = s);
            return result.Data;
        }

        /// <summary>
        /// 查之企业信息
        /// </summary>
        /// <returns></returns>
        public ClientInfo GetTenant()
        {
            var result = new Result<ClientInfo>();
            Task.Current.Run(() =>
            {
                result = Apis.Customer_tenant.GetJson<ClientInfo>(null);

            }).AsyncWait(s => result.Message = s);

            return result.Data;
        }
    }
}
