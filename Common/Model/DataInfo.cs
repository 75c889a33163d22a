/*
 * One pattern handed to the design canvas: the pattern text (DataContent) and the id of the record
 * it came from (FlowId). The data areas build these from their downloads; the design screen opens
 * them (DesignUserCtrl.ShowViewByDatas / OpenNewCar).
 */
namespace Common.Model
{
    public class DataInfo
    {
        public string FlowId { get; set; }

        public string DataContent { get; set; }
    }
}
