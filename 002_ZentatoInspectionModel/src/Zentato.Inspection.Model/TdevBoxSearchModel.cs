using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 巡检盒
    /// </summary>
    public class TdevBoxSearchModel: BaseSearchModel
    {
        /// <summary>
        /// 标识符
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 设备型号
        /// </summary>
        public string C_DeviceName { get; set; }

        /// <summary>
        /// 巡检盒编号
        /// </summary>
        public string C_BoxNo { get; set; }

        /// <summary>
        /// 二维码
        /// </summary>
        public string C_QRCode { get; set; }

        /// <summary>
        /// 机器码
        /// </summary>
        public string C_MachineCode { get; set; }

        /// <summary>
        /// 出厂日期
        /// </summary>
        public DateTime D_ProdDate { get; set; }

        /// <summary>
        /// 设备模板编码（外键关联tdev_box_template的c_code字段）
        /// </summary>
        public string C_BoxTempCode { get; set; }

        /// <summary>
        /// 店铺编码
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 运行状态
        /// </summary>
        public string C_RunStatus { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; }

    }
}
