/*
 * Where the data a share dialog shares comes from: a pattern file of the car catalogue, or a saved
 * design found in one's data (shared with the car part it fits).
 */
namespace Business.Entity
{
    public enum EnumCarDataSourceType
    {
        车型文件 = 1,
        搜索结果文件 = 2
    }
}
