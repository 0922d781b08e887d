using System;

namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// Template view; C_Type holds its code as a string and C_TypeName holds its text. C_Status has
    /// no default here, unlike the "1" in DevCmdViewModel, so an unset status stays null.
    /// D_CreateOn defaults to DateTime.MinValue.
    /// </summary>
    public  class LGS_LargeScreenTemplateViewModel: BaseViewModel
    {
        /// <summary>
        /// 大屏模板ID
        /// </summary>

        public string C_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 宫格图片
        /// </summary>
        public string C_ImageURL { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string C_Description { get; set; }

        /// <summary>
        /// 大屏模板页面路径
        /// </summary>
        public string C_AddressURL { get; set; }

        /// <summary>
        /// 类型：0，低频数据模板；1，高频数据模板；2；串流模板
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string C_TypeName { get; set; }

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
