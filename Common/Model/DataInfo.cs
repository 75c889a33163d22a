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

        /// <summary>
        /// 图纸宽、长（毫米）；0 时画布按轮廓定尺寸
        /// </summary>
        public double Info_Width { get; set; }

        public double Info_Length { get; set; }

        /// <summary>
        /// 车型视图的记忆（原样存入画布设置）
        /// </summary>
        public string Info_GDataMemoryU { get; set; }

        public string Info_XDataMemoryU { get; set; }
    }
}
