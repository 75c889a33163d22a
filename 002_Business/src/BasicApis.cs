/*
 * Calls server endpoints for tenant settings and configuration. Each method builds an address with
 * GetApiAddress, sends a GET through Core.HttpHelper, then reads a typed result or the success
 * flag from that same helper object.
 */
using Common;
using Core;
using System;

namespace Business
{
    /// <summary>
    /// APi请求调用
    /// </summary>
    public static partial class BasicApis
    {
        /// <summary>
        /// 加载配置参数
        /// </summary>
        public static SettingOutput SettingTenant()
        {
            try
            {
                string apiAddress = BasicApis.GetApiAddress("api/Business/SettingLoad");
                var http = new Core.HttpHelper(apiAddress);
                // The response is read afterwards through http.Result, so this call must happen
                // before Result.
                object data = http.HttpGet("");
                return http.Result<SettingOutput>();
            }
            catch (Exception ex)
            {
                // Only the message is passed on, so callers see AppException rather than the
                // original exception type.
                throw new AppException(ex.Message);
            }
        }

        /// <summary>
        /// 获取配置参数
        /// </summary>
        public static ConfigureOutput ConfigureInfo()
        {
            try
            {
                string apiAddress = BasicApis.GetApiAddress("api/Business/ConfigureInfo");
                var http = new Core.HttpHelper(apiAddress);
                object data = http.HttpGet("");
                return http.Result<ConfigureOutput>();
            }
            catch (Exception ex)
            {
                throw new AppException(ex.Message);
            }
        }

        /// <summary>
        /// 保存配置参数
        /// </summary>
        public static bool ConfigureSave(ConfigureInput input)
        {
            try
            {
                string apiAddress = BasicApis.GetApiAddress("api/Business/ConfigureSave");
                var http = new Core.HttpHelper(apiAddress);
                // The input is serialized to JSON and sent through HttpGet. The method returns the
                // helper's IsSuccess flag, not any response data.
                var data = http.HttpGet(input.ToJson());
                return http.IsSuccess;
            }
            catch (Exception ex)
            {
                throw new AppException(ex.Message);
            }
        }
    }
}
