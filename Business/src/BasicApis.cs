/*
 * Calls server endpoints for tenant settings and configuration. Each method builds an address with
 * GetApiAddress, sends a GET through Apis.Get, then reads a typed result or the success
 * flag from the reply envelope.
 */
using Common;
using Common.Extensions;
using Common.Model;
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
        /// Full address of a server path written without its leading '/', on the ApiHost setting.
        /// </summary>
        public static string GetApiAddress(string path)
        {
            return Apis.Host + "/" + path;
        }

        /// <summary>
        /// 加载配置参数
        /// </summary>
        public static SettingOutput SettingTenant()
        {
            try
            {
                string apiAddress = BasicApis.GetApiAddress("api/Business/SettingLoad");
                var http = Apis.Get(apiAddress, null).ToSafeObject<Result<SettingOutput>>();
                return http?.Data;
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
                var http = Apis.Get(apiAddress, null).ToSafeObject<Result<ConfigureOutput>>();
                return http?.Data;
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
                // The input is serialized to JSON and sent through HttpGet. The method returns the
                // helper's IsSuccess flag, not any response data.
                var http = Apis.Get(apiAddress + "?data=" + Uri.EscapeDataString(input.ToJson()), null).ToSafeObject<Result<object>>() ?? new Result<object>();
                return http.IsSuccess;
            }
            catch (Exception ex)
            {
                throw new AppException(ex.Message);
            }
        }
    }
}
