/*
 * Request and list holders for user files; both classes have no access modifier, so they are
 * internal to the assembly, and their members are public fields.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace CanvasView.Model
{
    /// <summary>
    /// 临时文件增加请求参数
    /// </summary>
    class UserFileAddReq
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public string FileId;
        /// <summary>
        /// 文件显示名称
        /// </summary> 
        public string DisplayName;
        /// <summary>
        /// 规划图片路径
        /// </summary>
        public string Plt;
    }
    class NewUserFileList
    {
        public List<UserFileItem> List;
    }
}
