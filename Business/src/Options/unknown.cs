/*
 * Plain settings containers with public get/set properties and no logic: AppOptions holds
 * top-level switches and strings and nests one AppAssetSetting and one AppIdentitySetting. Nothing
 * sets defaults, so strings and the nested objects stay null and numbers stay 0 until something
 * assigns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Business.Options
{
    /// <summary>
    /// Application sertting
    /// </summary>
    public class AppOptions
    {
        /// <summary>
        /// Define app is debug environment
        /// </summary>
        public bool Debug { get; set; }

        /// <summary>
        /// Define app is logging
        /// </summary>
        public bool Logging { get; set; }

        /// <summary>
        /// App code util for login
        /// </summary>
        public string AppCode { get; set; }
        /// <summary>
        /// Secret is held as given, with no check on length or content.
        /// </summary>
        public string Secret { get; set; }

        /// <summary>
        /// Database, Cache and Session are plain strings that nothing here parses or validates, so
        /// their format is up to the code that reads them.
        /// </summary>
        public string Database { get; set; }

        public string Cache { get; set; }
        public string Session { get; set; }

        /// <summary>
        /// Asset starts as null, so callers must assign or check it before reading its folders.
        /// </summary>
        public AppAssetSetting Asset { get; set; }

        /// <summary>
        /// Identity also starts as null; when filled without those values, Expire is 0 and
        /// Audiences is null.
        /// </summary>
        public AppIdentitySetting Identity { get; set; }
    }

    /// <summary>
    /// Get value from configuration appsetting 
    /// </summary>
    public class AppAssetSetting
    {
        /// <summary>
        /// Asset server
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Get chunk file folder path
        /// </summary>
        public string Chunk { get; set; }
        /// <summary>
        /// Temp, Image and App are raw strings that nothing here joins, normalizes or checks for a
        /// trailing separator.
        /// </summary>
        public string Temp { get; set; }
        public string Image { get; set; }
        public string App { get; set; }
        /// <summary>
        /// CarPlt and CarImg are independent strings, and nothing here ties them to each other or
        /// to Image.
        /// </summary>
        public string CarPlt { get; set; }
        public string CarImg { get; set; }
    }

    /// <summary>
    /// Get value from configuration identity section
    /// </summary>
    public class AppIdentitySetting
    {
        /// <summary>
        /// Define authen type
        /// </summary>
        public EnumAuthenType Type { get; set; }

        /// <summary>
        /// Token issuer
        /// </summary>
        public string Issuer { get; set; }

        /// <summary>
        /// audiences
        /// </summary>
        public List<string> Audiences { get; set; }

        /// <summary>
        /// Login path url
        /// </summary>
        public string LoginPath { get; set; }

        /// <summary>
        /// Logout path url
        /// </summary>
        public string LogoutPath { get; set; }

        /// <summary>
        /// Access denied path url
        /// </summary>
        public string AccessDeniedPath { get; set; }

        /// <summary>
        /// Expired minute times
        /// </summary>
        public int Expire { get; set; }
    }

}
