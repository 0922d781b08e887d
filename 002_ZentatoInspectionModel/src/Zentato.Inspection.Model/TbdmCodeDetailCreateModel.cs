using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 求助方式-大类 新增
    /// </summary>
    public class TbdmCodeDetailCreateModel
    {
        /// <summary>
        /// 主类CODE
        /// </summary>
        [Display(Name = "主类CODE")]
        public string C_MainCode { get; set; }

        /// <summary>
        /// 类型Code
        /// </summary>
        [Display(Name = "类型Code")]
        public string C_Code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [Display(Name = "名称")]
        public string C_Name { get; set; }

        /// <summary>
        /// 内部值
        /// </summary>
        [Display(Name = "内部值")]
        public string C_Value { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [Display(Name = "排序")]
        public int I_Sort { get; set; }

        /// <summary>
        /// 是否系统内置 0非内置 1系统内置
        /// </summary>
        [Display(Name = "是否系统内置")]
        public string C_IsSys { get; set; } = "0";

        /// <summary>
        /// 是否默认 0非默认 1默认
        /// </summary>
        [Display(Name = "是否默认")]
        public string C_Default { get; set; } = "0";

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        public string C_Remark { get; set; }


        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        [Display(Name = "记录状态")]
        public string C_Status { get; set; }

    }
}
