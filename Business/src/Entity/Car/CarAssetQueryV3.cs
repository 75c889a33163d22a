/*
 * Extends the vehicle asset query with brand, series, year and style lists beside the model ids,
 * so assets can be matched on several traits at once.
 */
using System.Collections.Generic;
using Business.Interface;

namespace Business.Entity.Car;

/// <summary>
/// Years is the only integer list and the other key lists hold strings. None of the lists is set up
/// here, so any of them stays null until it is assigned.
/// </summary>
public class CarAssetQueryV3 : IInput
{
    /// <summary>
    /// 操作系统
    /// </summary>
    public string Os { get; set; }

    /// <summary>
    /// 车辆标识
    /// </summary>
    public string Device { get; set; }

    /// <summary>
    /// 授权码
    /// </summary>
    public string PassWord { get; set; }

    /// <summary>
    /// 判断标识  0车型号  evveNorId车标识
    /// </summary>
    public List<string> ListData { get; set; }

    /// <summary>
    /// 车型号ID
    /// </summary>
    public List<string> Ids { get; set; }

    /// <summary>
    /// 车品牌
    /// </summary>
    public List<string> Brands { get; set; }

    /// <summary>
    /// 车系列
    /// </summary>
    public List<string> Series { get; set; }

    /// <summary>
    /// 生产年份
    /// </summary>
    public List<int> Years { get; set; }

    /// <summary>
    /// 车款式
    /// </summary>
    public List<string> Modes { get; set; }
}
