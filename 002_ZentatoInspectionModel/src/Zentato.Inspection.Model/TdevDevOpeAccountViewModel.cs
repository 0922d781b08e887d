using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维账
    /// </summary>
    public class TdevDevOpeAccountViewModel : BaseViewModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 店铺编号
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 运维备忘
        /// </summary>
        public string C_Content { get; set; }

        /// <summary>
        /// 运维账配置编号
        /// </summary>
        public string C_DevOpeAccountConfigCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
    }
}
