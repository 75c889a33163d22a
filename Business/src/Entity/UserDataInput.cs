using Business.Interface;
using System;
using System.Collections.Generic;
using Business.Entity.BaseEntity;

namespace Business.Entity
{
    /// <summary>
    /// 创建档案信息
    /// </summary>
    public class UserDataInput: IInput
    {

        /// <summary>
        /// 档案ID(不为空时表示更新数据)
        /// </summary>
        public string id { set; get; }


        /// <summary>
        ///  档案名称
        /// </summary>
        public string title { set; get; }


        /// <summary>
        /// 文件大小
        /// </summary>
        public double area { set;get;}

        /// <summary>
        ///  核心配置信息
        /// </summary>
        public string setting{ set; get; }


        /// <summary>
        /// 档案备注信息
        /// </summary>
        public string remark { set; get; }

        /// <summary>
        /// 账户ID（空表示自己创建的，不为空时 属于他人共享账户,权限分配则心）
        /// </summary>
        public string accountid { set;get;}



         /// <summary>
         /// 车辆档案数据
	     /// </summary>
        public string data { set; get; }


        /// <summary>
        /// 类型ID
        /// </summary>
         public string categoryId { set; get; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string categoryName { set; get; }

        /// <summary>
        /// 品牌ID
        /// </summary>
         public string brandId { set; get; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { set; get; }

        /// <summary>
        /// 系列ID
        /// </summary>
         public string serieId { set; get; }

        /// <summary>
        /// 系列名称
        /// </summary>
        public string serieName { set; get; }

        /// <summary>
        /// 年型：2012
        /// </summary>
        public int yearType { set; get; }

        /// <summary>
        /// 车型ID
        /// </summary>
        public string modeId { set; get; }

        /// <summary>
        /// 车型名称
        /// </summary>
        public string modeName { set; get; }


        /// <summary>
        /// 零件名称
        /// </summary>
        public string partname { set;get; }

        /// <summary>
        /// 零件编码
        /// </summary>
        public string  partcode { set;get; }



        /// <summary>
        /// 车型图片-本地文件
        /// </summary>
        public List<string> CarFileIds { set; get; }

        /// <summary>
        /// 车型图片-本地图片
        /// </summary>
        public List<string> CarModeIds { set; get; }



        /// <summary>
        ///  0:自己创建| 1: 其他档案分享 | 2: 车型库 | 3: 购物清单
        /// </summary>
        public Int32 SourceType { set; get; }

        /// <summary>
        /// 来源档案ID
        /// </summary>
        public string SourceId { set; get; }

        /// <summary>
        /// 车型编号
        /// </summary>
        public string SourceNo { set; get; }



    }
}
