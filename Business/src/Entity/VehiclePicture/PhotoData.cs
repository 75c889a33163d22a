/*
 * Holds downloaded photo data as a list in which each entry pairs a photo id with its content
 * string.
 */
using System.Collections.Generic;

namespace Business.Entity.VehiclePicture
{
    /// <summary>
    /// 鞋样照片下载
    /// </summary>
    public class PhotoData
    {
        List<photoinfo> _data;

        public List<photoinfo> data { get => _data; set => _data = value; }
    }

    /// <summary>
    /// One downloaded photo; md5 travels with that photo's data string.
    /// </summary>
    public class photoinfo
    {
        string _id;
        string _data;
        string _md5;

        public string id { get => _id; set => _id = value; }
        public string data { get => _data; set => _data = value; }
        public string md5 { get => _md5; set => _md5 = value; }
    }
}
