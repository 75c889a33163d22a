/*
 * Adds a photo count to the generic Paging result. Photos and Cars are the names CarBll reads
 * them by.
 */
using System.Collections.Generic;
using Common.Model;
using Newtonsoft.Json;

namespace Business.Entity.Car;

public class CarPaging<T> : Paging<T>
{
    /// <summary>
    /// 图片数量
    /// </summary>
    public int photos { get; set; }

    [JsonIgnore]
    public int Photos { get => photos; set => photos = value; }

    [JsonIgnore]
    public List<T> Cars { get => list; set => list = value; }
}
