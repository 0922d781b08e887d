namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 巡检盒模板
    /// </summary>
    public class TdevBoxTemplateUpdateModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 二维码
        /// </summary>
        public string C_QRCode { get; set; }

        /// <summary>
        /// 标记
        /// </summary>
        public string C_Marker { get; set; }

        /// <summary>
        /// 生产区域
        /// </summary>
        public string C_ProdArea { get; set; }

        /// <summary>
        /// 生产厂家
        /// </summary>
        public string C_Manufacturer { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string C_ImagePath { get; set; }

        /// <summary>
        /// 图标地址
        /// </summary>
        public string C_IconPath { get; set; }

        /// <summary>
        /// 3D地址
        /// </summary>
        public string C_ThreeDPath { get; set; }

        /// <summary>
        /// 设备参数
        /// </summary>
        public string C_Parameter { get; set; }

        /// <summary>
        /// 厂家联系人
        /// </summary>
        public string C_Contacts { get; set; }

        /// <summary>
        /// 联系人电话
        /// </summary>
        public string C_ContactPhone { get; set; }

        /// <summary>
        /// 官网地址
        /// </summary>
        public string C_OfficialWebsiteUrl { get; set; }

        /// <summary>
        /// 有效期(年)
        /// </summary>
        public int? I_ValiDays { get; set; }

        /// <summary>
        /// 协议类型（1：EtherCat；2：Mqtt；默认为EtherCat）
        /// </summary>
        public int I_ProtocolType { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; }

    }
}
