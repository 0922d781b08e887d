using System;

namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// Screen view; C_LargeScreenTemplateCode and C_StoreCode are string codes, with C_StoreName
    /// alongside. C_Status has no default, so it stays null when unset. D_LastUpdatedOn is
    /// nullable, while D_CreateOn is not.
    /// </summary>
    public  class LargeScreenViewModel: BaseViewModel
    {
        /// <summary>
        /// 大屏id
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 大屏缩略图
        /// </summary>
        public string C_ImageURL { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string C_Description { get; set; }

        /// <summary>
        /// NVIC大屏页面路径
        /// </summary>
        public string C_AddressURL { get; set; }

        /// <summary>
        /// 使用模板Id
        /// </summary>
        public string C_LargeScreenTemplateCode { get; set; }

        /// <summary>
        /// 机构code
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 机构
        /// </summary>
        public string C_StoreName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        public string C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string C_Creator { get; set; }

        /// <summary>
        /// 修改用户
        /// </summary>
        public string C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string C_Modifier { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; }
    }
}
