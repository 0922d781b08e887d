using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.SearchModel.PRD
{
    /// <summary>
    /// 接收食品溯源信息传递过来数据的model
    /// </summary>
    public class ProductInfoModel
    {
        /// <summary>
        /// 设备编号
        /// </summary>
        public string C_DeviceCode { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 商品集合
        /// </summary>
        public List<Goods> goods { get; set; }
    }

    /// <summary>
    /// 商品
    /// </summary>
    public class Goods
    {
        /// <summary>
        /// 商品
        /// </summary>
        public string C_QRCode { get; set; }

        /// <summary>
        /// 状态，0-无，1-有
        /// </summary>
        public int I_Status { get; set; }
    }
}
