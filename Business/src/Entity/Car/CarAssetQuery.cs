/*
 * Holds a vehicle asset query. Os, Device and PassWord describe the caller, and two string lists
 * carry the lookup keys, which are model ids or vehicle identifiers.
 */
using System.Collections.Generic;
using Business.Interface;

namespace Business.Entity.Car;

public class CarAssetQuery : IInput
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
}
