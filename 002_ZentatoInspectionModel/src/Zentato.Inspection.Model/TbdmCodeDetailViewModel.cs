using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 求助方式-大类 返回结果
    /// </summary>
    public class TbdmCodeDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// 许可证CODE
        /// </summary>
        public string C_LicenseCode { get; set; }

        /// <summary>
        /// 类型Code
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string C_Content { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid? C_UserID { get; set; }


        /// <summary>
        /// 关联模块
        /// </summary>
        public string C_RelatedModule { get; set; }


        /// <summary>
        /// 关联ID
        /// </summary>
        public string C_RelatedID { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// 更新人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }

    }
}
