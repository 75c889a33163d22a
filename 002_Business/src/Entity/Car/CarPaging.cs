/*
 * Adds a photo count to the generic Paging result.
 */
using Common.Model;

namespace Business.Entity.Car;

public class CarPaging<T> : Paging<T>
{
    /// <summary>
    /// 图片数量
    /// </summary>
    public int photos { get; set; }
}
