/*
 * Wraps a list of downloadable vehicle data packages, each with an id, a name, a payload and an
 * MD5 checksum.
 */
using System.Collections.Generic;

namespace Business.Entity.Car;

public class CarDownLoadData
{
    public List<CarDataInfo> data { get; set; }
}

public class CarDataInfo
{
    public string id { get; set; }

    public string md5 { get; set; }

    public string data { get; set; }

    public string name { get; set; }
}
