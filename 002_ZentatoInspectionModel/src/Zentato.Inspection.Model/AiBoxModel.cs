using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 巡检盒模型
    /// </summary>
    public class AiBoxModel
    {
        /// <summary>
        /// 标识符
        /// </summary>
        public string CId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string CName { get; set; }

        /// <summary>
        /// 巡检盒编号
        /// </summary>
        public string CAiboxNo { get; set; }

        /// <summary>
        /// 二维码
        /// </summary>
        public string CQrcode { get; set; }

        /// <summary>
        /// 机器码
        /// </summary>
        public string CMachineCode { get; set; }

        /// <summary>
        /// 出厂日期
        /// </summary>
        public DateTime? DProdDate { get; set; }

        /// <summary>
        /// 设备模板编码（外键关联设备模板taic_template的c_code字段）
        /// </summary>
        public string CAiboxTemplateCode { get; set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string CAIBoxTemplateName { get; set; }

        /// <summary>
        /// 店铺编码
        /// </summary>
        public string CStoreCode { get; set; }

        /// <summary>
        /// 店铺名称
        /// </summary>
        public string CStoreName { get; set; }

        /// <summary>
        /// 设备端配置文件URL
        /// </summary>
        public string CCfgUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string CRemark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CCreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime DCreateOn { get; set; }

        /// <summary>
        /// 更新人
        /// </summary>
        public string CLastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? DLastUpdatedOn { get; set; }

        /// <summary>
        /// 运行状态
        /// </summary>
        public int CRunStatus { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int CStatus { get; set; }
    }
}
