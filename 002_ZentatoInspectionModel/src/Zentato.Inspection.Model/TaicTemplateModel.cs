using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备模板、型号【taic_template】
    /// </summary>
    public class TaicTemplateModel
    {
        /// <summary>
        /// 标识符
        /// </summary>
        public string CId { get; set; }

        /// <summary>
        /// 物料名
        /// </summary>
        public string CName { get; set; }

        /// <summary>
        /// 二维码
        /// </summary>
        public string CQrcode { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string CMarker { get; set; }

        /// <summary>
        /// 生产区域
        /// </summary>
        public string CProdArea { get; set; }

        /// <summary>
        /// 生产厂家
        /// </summary>
        public string CManufacturer { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string CImagePath { get; set; }

        /// <summary>
        /// 图标地址
        /// </summary>
        public string CIconPath { get; set; }

        /// <summary>
        /// 3D地址
        /// </summary>
        public string CThreeDpath { get; set; }

        /// <summary>
        /// 设备参数
        /// </summary>
        public string CParameter { get; set; }

        /// <summary>
        /// 厂家联系人
        /// </summary>
        public string CContacts { get; set; }

        /// <summary>
        /// 联系人电话
        /// </summary>
        public string CContactPhone { get; set; }

        /// <summary>
        /// 官网地址
        /// </summary>
        public string COfficialWebsiteUrl { get; set; }

        /// <summary>
        /// 有效期(年)
        /// </summary>
        public int? IValiDays { get; set; }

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
        public DateTime? DCreateOn { get; set; }

        /// <summary>
        /// 更新人
        /// </summary>
        public string CLastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? DLastUpdatedOn { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int CStatus { get; set; }
    }

    /// <summary>
    /// 设备模板、型号【taic_template】
    /// </summary>
    public class TaicTemplateSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 物料名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int? CStatus { get; set; } = 1;
    }
}
