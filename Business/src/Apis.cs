/*
 * Holds the server's relative endpoint paths and the HTTP helpers that call them. A caller takes a
 * path constant and calls an extension method on it. The method prefixes Host, then sends either a
 * GET through Get, which adds a query string, or a POST through MyWebRequest.HttpPost, and turns
 * the reply text into a Result<T> with ToSafeObject. POST replies are also logged by LogJson and
 * passed through SetResult, which writes a request and response log and, for AES-configured calls,
 * swaps in the decrypted result. SetOption and SetOptionFirst feed MyWebRequest's shared
 * configuration, which SetResult reads back.
 */
using Common;
using Common.Extensions;
using Common.Feature;
using Common.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;

namespace Business
{
    /// <summary>
    /// The class is static so the methods below can extend string: a call reads
    /// Apis.Account_Login.Post&lt;T&gt;(input), where the constant is the path. Constants here are
    /// relative paths, and only the helpers turn them into full URLs.
    /// </summary>
    public static class Apis
    {
        static string md5 = "";
        /// <summary>
        /// Base address put in front of every path by GetJson, Post, ReuqestGet, RequestPostResult,
        /// GetUrl and SetOption. It is joined without a separator, and every path here starts with
        /// '/'. With no setter, it can only get a value in its initialiser or a static constructor.
        /// </summary>
        public static string Host { get; } = string.Empty;
        /// <summary>
        /// Host comes from the one address setting, appSettings ApiHost (e.g. http://127.0.0.1:5080).
        /// </summary>
        static Apis()
        {
            Host = (System.Configuration.ConfigurationManager.AppSettings["ApiHost"] ?? string.Empty).TrimEnd('/');
        }
        public static string MD5Path { get; } = string.Empty;
        /// <summary>
        /// The property is get-only, but any caller can still fill or clear the list instance
        /// itself.
        /// </summary>
        public static List<Node> Categorys { get; } = new List<Node>();
        #region Basic
        /// <summary>
        /// 获取租户信息 
        /// </summary>
        public const string Basic_Tenant_Info = "/api/basic/tenant/info";
        /// <summary>
        /// 日志上传 (LogBll.UpLoadLog)
        /// </summary>
        public const string Log_Save = "/api/basic/log/save";


        #endregion 
        #region Plugin
        /// <summary>
        /// 获取手机验证码
        /// </summary>
        public const string Captcha_SMS = "/api/plugin/captcha/sms";
        /// <summary>
        /// Email counterpart of Captcha_SMS in the same plugin captcha group.
        /// </summary>
        public const string Captcha_email = "/api/plugin/captcha/email";
        /// <summary>
        /// 微信消息推送 (LoginBll.writelogin)
        /// </summary>
        public const string Wx_Push = "/api/plugin/wechat/push";
        #endregion

        #region Account
        /// <summary>
        /// 登录
        /// </summary>
        public const string Account_Login = "/api/user/account/login";
        /// <summary>
        /// 登录[带有未授权时的设备识别码] 
        /// </summary> 
        public const string Account_LoginV2 = "/api/user/account/LoginV2";

        /// <summary>
        /// 注册
        /// </summary>
        public const string Account_Regist = "/api/user/account/regist";
        /// <summary>
        /// 找回密码
        /// </summary>
        public const string Account_FindPwd = "/api/user/account/findpwd";
        /// <summary>
        /// 验证账号是否已存在（用于注册）
        /// </summary>
        public const string Account_IsExist = "/api/user/account/isexist";
        /// <summary>
        /// 注册获取未授权设备识别码
        /// </summary>
        public const string UnauthorizedDeviceCodeRequestEmail = "/api/user/account/udrequestemail";
        #endregion

        #region  Snifer

        /// <summary>
        /// 提交窃听器信息
        /// </summary>
        public const string Sniffer_Submit = "/api/user/sniffer/submit";
        #endregion


        #region Coupon

        /// <summary>
        /// 获取优惠券信息
        /// </summary>
        public const string Coupon_Check = "/api/business/coupon/check";
        /// <summary>
        /// 优惠券使用情况
        /// </summary>
        public const string Coupon_CustomerUsed = "/api/business/coupon/customerused";

        #endregion

        #region CarData

        /// <summary>
        /// 获取车辆基本信息
        /// </summary>
        public const string CARInfo_Item = "/api/car/file/data";
        /// <summary>
        /// Same path string as Car_FilterV3 further down, so both names reach one endpoint.
        /// </summary>
        public const string CARFilter = "/api/car/file/filter";

        /// <summary>
        /// 车标获取车辆数据
        /// </summary> 
        public const string CarData_View = "/api/car/file/filemodesv2";
        /// <summary>
        /// 车系获取车辆数据
        /// </summary>
        public const string CarData_Asset = "/api/car/file/asset";
        /// <summary>
        /// 车系获取车辆数据
        /// </summary>
        public const string CarData_AssetByDevice = "/api/car/file/assetbydevice";
        /// <summary>
        /// 获取数据下载地址
        /// </summary>
        public const string CarData_AssetDownloadByDevice = "/api/car/file/downloadv2";
        /// <summary>
        /// 获取数据下载地址
        /// </summary>
        public const string CarData_AssetDownloadByDeviceV3 = "/api/car/file/downloadv3";
        /// <summary>
        /// 登记设备 (CarBll.SeachCarDataByDevice)
        /// </summary>
        public const string Car_AddDevice = "/api/car/file/adddevice";
        #endregion

        #region Recharge



        /// <summary>
        /// 充值券
        /// </summary>
        public const string Recharge_Coupon = "/api/sale/recharge/coupon";





        #endregion



        #region vehicle

        /// <summary>
        /// 获取Country国家的方法
        /// </summary>
        public const string GetCountrys = "/api/basic/country/data";

        /// <summary>
        /// 获取Province省的方法
        /// </summary>
        public const string GetProvince = "/api/basic/area/getprovince";

        /// <summary>
        /// 获取City市的方法
        /// </summary>
        public const string GetCities = "/api/basic/area/getcity";

        /// <summary>
        /// 获取County区县的方法
        /// </summary>
        public const string Getcounty = "/api/basic/area/getcounty";

        /// <summary>
        /// 获取CarPartFilter部件过滤器的方法
        /// </summary>
        public const string GetParts = "/api/car/part/paging";

        /// <summary>
        /// 添加新的车辆照片
        /// </summary>
        public const string AddVehiclePhoto = "/api/sale/photo/add";

        /// <summary>
        /// 编辑车辆照片
        /// </summary>
        public const string EditVehiclePhoto = "/api/sale/photo/modify";

        /// <summary>
        /// 删除车辆照片
        /// </summary>
        public const string DeleteVehiclePhoto = "/api/sale/photo/remove";

        /// <summary>
        /// 审核车辆照片
        /// </summary>
        public const string AuditVehiclePhoto = "/api/sale/photo/audit";

        /// <summary>
        /// 撤销审核车辆照片
        /// </summary>
        public const string AuditCancelVehiclePhoto = "/api/sale/photo/auditcancel";


        /// <summary>
        /// 发布车辆照片
        /// </summary>
        public const string publishVehiclePhoto = "/api/sale/photo/publish";

        /// <summary>
        /// 取消发布车辆照片
        /// </summary>
        public const string publishCancelVehiclePhoto = "/api/sale/photo/publishcancel";

        /// <summary>
        /// 获取车辆照片列表
        /// </summary>
        public const string GetVehiclePictureList = "/api/sale/photo/search";
        /// <summary>
        /// 审核前删除
        /// </summary>
        public const string VehicleBeforeAuditPhotoDelete = "/api/sale/photo/delete";

        /// <summary>
        /// 审核后删除
        /// </summary>
        public const string VehicleAuditPhotoDelete = "/api/sale/photo/auditdelete";

        /// <summary>
        /// 发布后删除
        /// </summary>
        public const string VehicleAuditpublishDelete = "/api/sale/photo/publishdelete";
        #endregion




        /// <summary>
        /// 获取车辆信息
        /// </summary>
        public const string GetVehiclePictureInfo = "/api/sale/photo/download2";

        #region Account

        /// <summary>
        /// 获取交易流水
        /// </summary>
        public const string PostTransactionList = "/api/financial/transaction/view";

        /// <summary>
        /// 获取账户余额
        /// </summary>
        public const string GetAccountBalance = "/api/financial/balance/detail";

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public const string GetCustomerInfo = "/api/user/customer/detail";

        #endregion

        /// <summary>
        /// 租户
        /// </summary>
        public const string Customer_tenant = "/api/basic/tenant/info";


        #region 通用下载
        /// <summary>
        /// Generic asset download path, outside the /api prefix like upload, AppDownLoad and
        /// MerchantDownLoad.
        /// </summary>
        public const string DownLoad = "/asset/download";
        #endregion

        #region 形象检车
        /// <summary>
        /// 获取形象检车详情
        /// </summary>
        public const string print_detail = "/api/sale/print/detail";

        /// <summary>
        /// 检车检测
        /// </summary>
        public const string print_check = "/api/sale/print/check";

        /// <summary>
        /// 检车提单
        /// </summary>
        public const string print_submit = "/api/sale/print/submit";
        /// <summary>
        /// 检车提单
        /// </summary>
        public const string print_submitV3 = "/api/sale/print/submitv3";
        /// <summary>
        /// 检车提交
        /// </summary>
        public const string print_report = "/api/sale/print/report";
        /// <summary>
        /// 刀具查询
        /// </summary>
        public const string printDevice_Query = "/api/car/cutter/query";
        /// <summary>
        /// 检车回退
        /// </summary>
        public const string print_refactor = "/api/sale/print/refactor";
        /// <summary>
        ///  // 形象检车记录
        /// </summary>
        public const string printlog = "/api/sale/print/view";

        /// <summary>
        ///  打印数据
        /// </summary>
        public const string printdata = "/api/sale/print/asset";

        /// <summary>
        ///  打印数据下载
        /// </summary>
        public const string printdatadownload = "/api/sale/print/download";
        #endregion


        #region 用户数据交换部分
        /// <summary>
        /// Archive group: view, add, modify, asset, download and remove all sit under
        /// /api/sale/archive.
        /// </summary>
        public const string userdataview = "/api/sale/archive/view";
        public const string userdataadd = "/api/sale/archive/add";
        public const string userdatamodify = "/api/sale/archive/modify";
        public const string userdataasset = "/api/sale/archive/asset";
        public const string userdatadownload = "/api/sale/archive/download";
        public const string userdataremove = "/api/sale/archive/remove";
        #endregion
        #region 用户数据交换部分

        public const string AppDetail = "/api/basic/app/detail";
        /// <summary>
        /// This path already carries a query string, so Get appends further parameters with
        /// '&amp;'. With dic {id=5} the URL becomes Host + "/asset/downLoad?category=app&amp;id=5".
        /// </summary>
        public const string AppDownLoad = "/asset/downLoad?category=app";
        /// <summary>
        /// Sits in the evvenor group with the user-vehicle paths that follow. UserVersionModify and
        /// EvveNorModify below share one path.
        /// </summary>
        public const string UserVersionArchive = "/api/sale/evvenor/archive";

        /// <summary>
        /// 新创建
        /// </summary>
        public const string UserVersionSaveNew = "/api/sale/evvenor/savenew";

        /// <summary>
        /// 系统文件共享
        /// </summary>
        public const string UserVersionSysfilePublic = "/api/sale/evvenor/file";

        /// <summary>
        /// 用车修改
        /// </summary>
        public const string UserVersionModify = "/api/sale/evvenor/modify";

        /// <summary>
        /// 查询用车
        /// </summary>
        public const string UserVersionSearch = "/api/sale/evvenor/searchv2";

        /// <summary>
        /// 用车下载
        /// </summary>
        public const string UserVersionDownload = "/api/sale/evvenor/downloadv2";
        /// <summary>
        /// 用车下载
        /// </summary>
        public const string UserVersionDownloadV3 = "/api/sale/evvenor/downloadv3";
        /// <summary>
        /// 审核
        /// </summary>
        public const string EvveNorAudit = "/api/sale/evvenor/audit";

        /// <summary>
        /// 审核撤回
        /// </summary>
        public const string EvveNorAuditcancel = "/api/sale/evvenor/auditcancel";

        /// <summary>
        /// 发布
        /// </summary>
        public const string EvveNorPublish = "/api/sale/evvenor/publish";

        /// <summary>
        /// 发布撤回
        /// </summary>
        public const string EvveNorPublishCancel = "/api/sale/evvenor/publishcancel";

        /// <summary>
        /// 修改
        /// </summary>
        public const string EvveNorModify = "/api/sale/evvenor/modify";

        /// <summary>
        /// 上架
        /// </summary>
        public const string EvveNorOnline = "/api/sale/evvenor/online";

        /// <summary>
        /// 下架
        /// </summary>
        public const string EvveNorOffline = "/api/sale/evvenor/offline";
        /// <summary>
        /// 删除
        /// </summary>
        public const string EvveNorDel = "/api/sale/evvenor/delete";

        /// <summary>
        /// 审核删除
        /// </summary>
        public const string EvveNorAuditDel = "/api/sale/evvenor/auditdelete";

        /// <summary>
        /// 发布删除
        /// </summary>
        public const string EvveNorPublishDel = "/api/sale/evvenor/publishdelete";
         
        /// <summary>
        /// 文件上传
        /// </summary>
        public const string upload = "/asset/upload";
        #endregion

        /// <summary>
        /// Add path of the business collect group; the helpers treat it like any other constant.
        /// </summary>
        public const string collect = "/api/business/collect/add";

        /// <summary>
        /// 用户主机下载
        /// </summary>
        public const string customerdownload = "/api/user/customer/download";


        /// <summary>
        /// Private list, separate from the public Categorys property; nothing in this class
        /// connects the two.
        /// </summary>
        static List<Node> _categorys = new List<Node>();

        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        public const string comment_print = "/api/sale/comment/print";
        /// <summary>
        /// 打印报告 提交图片
        /// </summary>
        public const string comment_subfile = "/api/sale/comment/file";
        /// <summary>
        /// 打印报告 提交用户车型
        /// </summary>
        public const string comment_subucarfile = "/api/sale/comment/evvenor";
        /// <summary>
        /// 查询系统打印报告
        /// </summary>
        public const string comment_searchsysfile = "/api/sale/comment/filesearch";
        /// <summary>
        /// 查询用户打印车型
        /// </summary>
        public const string comment_searchuserfile = "/api/sale/comment/filelist";
        /// <summary>
        /// 查询报告REPORT
        /// </summary>
        public const string comment_search = "/api/sale/comment/search";
        /// <summary>
        /// 审核
        /// </summary>
        public const string comment_audit= "/api/sale/comment/audit";
        /// <summary>
        /// 撤销
        /// </summary>
        public const string comment_auditcancel= "/api/sale/comment/auditcancel";
        /// <summary>
        /// 审核删除
        /// </summary>
        public const string comment_auditdelete= "/api/sale/comment/auditdelete";
        /// <summary>
        /// 删除
        /// </summary>
        public const string comment_delete = "/api/sale/comment/delete";
        #endregion

        #region   生物阿里合作
        /// <summary>
        /// 阿里提交
        /// </summary>
        public const string AlyTaskLocalSubmit = "/api/aly/task/localsubmit";

        /// <summary>
        /// 阿里获取
        /// </summary>
        public const string AlyTaskLocalResult = "/api/aly/task/localresult";

        /// <summary>
        /// alt 提交服务端
        /// </summary>
        public const string AlyTaskSubmit = "/api/aly/task/submit";

        /// <summary>
        /// Progress, result and download paths for tasks in the same /api/aly/task group as
        /// AlyTaskSubmit.
        /// </summary>
        public const string AlyTaskProgress = "/api/aly/task/progress";
        public const string AlyTaskResult = "/api/aly/task/result";
        public const string AlyTaskDownload = "/api/aly/task/download";
        #endregion
        #region 商户相关接口
        /// <summary>
        /// 商户获取接口
        /// </summary>
        public const string MerchantCheck = "/api/basic/common/merchantcheck";
        /// <summary>
        /// 下载文件
        /// </summary>
        public const string MerchantDownLoad = "/asset/merchant";
        #endregion

        #region  数据同3.0
        /// <summary>
        /// 车辆过滤
        /// </summary>
        public const string Car_FilterV3 = "/api/car/file/filter";
        /// <summary>
        /// 车辆数据
        /// </summary>
        public const string Car_DataV3 = "/api/car/open/categorymodeasset";
        #endregion 

        #region Common
        /// <summary>
        /// 资源
        /// </summary>
        public const string BAS_Resource = "/api/basic/common/resource";

        /// <summary>
        /// 用户共有
        /// </summary>
        public const string UC_Customer = "/api/basic/common/customer";
        #endregion

        /// <summary>
        /// GET helper that always returns an object: a null from ToSafeObject is replaced by a
        /// fresh Result&lt;T&gt;, so callers can go straight to CheckSuccess. Unlike Post, it
        /// neither logs the reply nor runs SetResult, so AES replies are not decrypted here.
        /// </summary>
        public static Result<T> GetJson<T>(this string path, Dictionary<string, string> dic)
        {
            #region
            var url = Host + path;
            var result = Get(url, dic).ToSafeObject<Result<T>>();
            if (result == null)
            {
                result = new Result<T>();
            }
            return result;
            #endregion
        }

        /// <summary>
        /// Null-safe success test: a null result and Success == false both give false, so a missing
        /// reply counts as a failure.
        /// </summary>
        public static bool CheckSuccess(this Common.Model.IResult result)
        {
            #region
            if (result == null)
            {
                return false;
            }
            if (result.Success)
            {
                return true;
            }
            return false;
            #endregion
        } 

        /// <summary>
        /// Same test as CheckSuccess, but a failure also shows an error dialog, so call it only
        /// where a dialog may appear.
        /// </summary>
        public static bool CheckSuccessAndShow(this Common.Model.IResult result,string msg)
        {
            #region
            if (result == null)
            {
                // result is null here, so the concatenation logs just msg followed by "->".
                Common.LogHelper.Debug(msg + "->" + result);
                // With no reply, the caller's msg is the only text there is to show.
                WinForm.MessageBox.Error(msg);
                return false;
            }
            if (result.Success)
            {
                return true;
            }
            // A reply that arrived but failed shows the server's Message, not msg.
            WinForm.MessageBox.Error(result.Message);
            return false;
            #endregion
        }

        /// <summary>
        /// Builds the query string by hand and returns the raw reply text. When HttpGet throws, it
        /// returns an empty string instead, so a failed call never raises to the caller.
        /// </summary>
        public static string Get(string url, Dictionary<string, string> dic)
        {
            #region
            string content = "";
            // A null or empty dic leaves the URL unchanged.
            if (dic != null && dic.Count > 0)
            {
                // Joins with '&' if the path already has a query, as AppDownLoad does, and
                // otherwise starts one with '?'.
                url += url.Contains("?") ? "&" : "?";
                // The counter puts '&' between pairs but not after the last one: {a=1, b=2} on
                // Host + "/x" gives "/x?a=1&b=2". Keys and values go in as given, so callers pass
                // them already in query-string form.
                var i = 0;
                foreach (var pair in dic)
                {
                    url += pair.Key + "=" + pair.Value + "";
                    i++;
                    if (i < dic.Count)
                    {
                        url += "&";
                    }
                }
            }
            try
            {
                content = MyWebRequest.HttpGet(url);
            }
            catch (Exception ex)
            {
                // Only the part before '?' is logged, so query values stay out of the error log;
                // content stays empty.
                Common.LogHelper.Error("Get->" + url.Split('?')[0], ex);
            };
            return content;
            #endregion
        }

        /// <summary>
        /// POST helper: exceptions from HttpPost are not caught here and reach the caller. The raw
        /// reply is logged first when postlog is true, then deserialised and handed to SetResult
        /// for the detailed log and optional decryption. The returned Result&lt;T&gt; is not
        /// null-checked, so callers should test it with CheckSuccess.
        /// </summary>
        public static Result<T> Post<T>(this string path, object data,bool postlog = true)
        {
            #region
            var url = Host + path;
            var json = MyWebRequest.HttpPost(url, data);
            if (postlog)
            {
                // Passing false skips only this raw log; SetResult still writes its own entry.
                LogJson(path, json);
            }
            var result = json.ToSafeObject<Result<T>>();
            // path goes into SetResult's token parameter, so the logged Token line shows the
            // relative path.
            result = SetResult(result, url, path);

            return result;
            #endregion
        }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T ReuqestGet<T>(this string path)
        {
            #region
            // Returns Content only on success. A failed call, an unparsed reply and a successful
            // reply whose Content is default all give default(T) (null, or 0 for numbers), so
            // callers cannot tell them apart.
            var url = Host + path;
            var result = Get(url, null).ToSafeObject<Result<T>>();
            if (result != null && result.Success)
            {
                return result.Content;
            }
            return default(T);
            #endregion
        }
         

        public static T ReuqestGet<T>(this string path,object data)
        {
            #region
            var url = Host + path;
            // The as cast turns anything other than Dictionary<string,string>, such as an
            // anonymous object, into null. The request then goes out with no query string.
            var dict = data as Dictionary<string, string>;
            var result = Get(url, dict).ToSafeObject<Result<T>>();
            if (result != null && result.Success)
            {
                return result.Content;
            }
            return default(T);
            #endregion
        }


        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T ReuqestGet<T>(this string path, Dictionary<string,string>  dic,bool Showex = true,bool isDetail=false)
        {
            #region
            // Most flexible GET: on failure it can show a hint and can still hand back Content.
            var url = Host + path;
            var result = Get(url, dic).ToSafeObject<Result<T>>();
            // A null result shows no hint even when Showex is true; the method falls through to
            // default(T).
            if (result != null)
            {
                if (result.Success)
                {
                    return result.Content;
                }
                if(Showex)
                {
                    // An empty server message is replaced by a fixed fallback text, and the change
                    // is written into result.Message itself.
                    if(string.IsNullOrEmpty(result.Message))
                        result.Message = "返回结果异常";
                    WinForm.MessageBox.Hint(result.Message);
                }
                // isDetail returns Content even when Success is false. For example, with Success
                // false, an empty Message, and Showex and isDetail both true, the method shows the
                // fallback hint and returns whatever Content held.
                if(isDetail)
                {
                    return result.Content;
                }
            }
            return default(T);
            #endregion
        }
         
        /// <summary>
        /// Same steps as Post&lt;T&gt;: uncaught HttpPost errors, an optional raw log,
        /// deserialisation, then SetResult with the path in the token slot.
        /// </summary>
        public static Result<T> RequestPostResult<T>(this string path, object data, bool postlog = true)
        {
            #region
            var url = Host + path;
            var json = MyWebRequest.HttpPost(url, data);
            if (postlog)
            {
                LogJson(path, json);
            }
            var result = json.ToSafeObject<Result<T>>();
            result = SetResult(result, url, path);

            return result;
            #endregion
        }

        public static string GetUrl(string path)
        {
            #region
            // Plain concatenation with no slash handling, for callers that need the full address
            // without making a request.
            return Host + path;
            #endregion
        }

        /// <summary>
        /// Prefixes Host onto options.Url in place, so each options object should go through here
        /// only once; a second pass would add Host twice. The fields are then copied one by one
        /// inside the callback given to MyWebRequest.SetConfig. SetResult later reads
        /// MyWebRequest.Config for method, headers, body and encryption type.
        /// </summary>
        public static void SetOption(HttpOptions options)
        {
            #region
            if (options == null) return;
            options.Url = Host + options.Url;
            MyWebRequest.SetConfig(opt =>
            {
                opt.Url = options.Url;
                opt.ResuestBodyData = options.ResuestBodyData;
                opt.ResuestBodyType = options.ResuestBodyType;
                opt.Method = options.Method;
                opt.Encypt = options.Encypt;
                opt.Pairs = options.Pairs;
            });
            #endregion
        }

        /// <summary>
        /// Same copy as SetOption, but options.Url is used unchanged and options is not modified,
        /// for a URL that is already complete.
        /// </summary>
        public static void SetOptionFirst(HttpOptions options)
        {
            #region
            if (options == null) return;
            MyWebRequest.SetConfig(opt =>
            {
                opt.Url = options.Url;
                opt.ResuestBodyData = options.ResuestBodyData;
                opt.ResuestBodyType = options.ResuestBodyType;
                opt.Method = options.Method;
                opt.Encypt = options.Encypt;
                opt.Pairs = options.Pairs;
            });
            #endregion
        }

        /// <summary>
        /// Builds one multi-line log entry per POST and, when the shared config says AES, replaces
        /// the result with its decrypted form. The parameter named token receives the path from
        /// both callers. Neither caller passes contentType, so bodies are always logged through
        /// FormatJson.
        /// </summary>
        private static Result<TOutput> SetResult<TOutput>(Result<TOutput> result,string url,string token, string contentType = "application/json")
        {
            #region
            var options = MyWebRequest.Config;
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine("HttpMethod:" + options.Method);
            sb.AppendLine("Url: " + url);
            // Headers are listed only when Pairs has entries.
            if (options.Pairs != null && options.Pairs.Count > 0)
            {
                sb.AppendLine("Header:");
                foreach (var kv in options.Pairs)
                    sb.AppendLine("   " + kv.Key + ":" + kv.Value);
            }
            sb.AppendLine($"Token:{token ?? ""}");
            if (options.PostEntity != null)
            {
                // Form bodies are unescaped so they can be read; JSON bodies are pretty-printed.
                if (contentType == "application/x-www-form-urlencoded")
                    sb.AppendLine($"Params:{Uri.UnescapeDataString(options.PostEntity.ToString())}");
                else
                    sb.AppendLine($"Params:{options.PostEntity.ToString().FormatJson()}");
            }
            var responseResult = result;
            // Decryption runs only for an AES config with a non-null result that has Data.
            // Otherwise the reply is logged as it is, or as null.
            if (options.Encypt == EncryptType.Aes && responseResult != null && responseResult.Data != null)
            {
                // The encrypted text is kept first so it can still be logged if decryption returns
                // null.
                var aesresponse = responseResult.Data.ToString();
                responseResult = MyWebRequest.ExcuteSetDecrptyResult(responseResult);
                if (responseResult != null)
                {
                    sb.AppendLine($"HttpResonseData:{responseResult.ToString().FormatJson()}");
                    sb.AppendLine($"DecrptyData:{responseResult.Data}");
                    // The decrypted result is re-serialised through ToSafeObject into
                    // Result<TOutput>, which becomes the return value. When decryption yields
                    // null, the original undecrypted result is returned.
                    result = responseResult.ToSafeObject<Result<TOutput>>();
                }
                else
                    sb.AppendLine($"HttpResonseData:{aesresponse.ToSafeObject().FormatJson()}");
            }
            else if (responseResult != null)
                sb.AppendLine($"HttpResonseData:{responseResult.ToSafeObject().FormatJson()}");
            else
                sb.AppendLine("HttpResonseData:null");
            // Logged once, whichever branch ran, before the result goes back to Post or
            // RequestPostResult.
            Logger.Info(sb.ToString());
            return result;
            #endregion
        }

        /// <summary>
        /// If FormatJson throws, for instance on text that is not JSON, the catch logs the error
        /// message and the raw text instead, so logging does not stop the POST.
        /// </summary>
        private static void LogJson(string path, string json)
        {
            #region
            try
            {
                Logger.Info(path + "->" + json.FormatJson());
            }
            catch (Exception ex)
            {
                Logger.Info(ex.Message + "->" + path + "->" + json);
            }
            #endregion
        }
    }
}
