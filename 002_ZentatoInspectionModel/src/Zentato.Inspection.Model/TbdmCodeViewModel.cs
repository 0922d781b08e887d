using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 编码主类 返回结果
    /// </summary>
    public class TbdmCodeViewModel : BaseViewModel
    {

        /// <summary>
        /// 主类Code
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 主类名称
        /// </summary>
        public string C_Name { get; set; }


        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }


        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }

        //明细code
        public List<TbdmDetailCode> Children { get; set; }

    }

    /// <summary>
    /// One detail entry under a main code; C_MainCode names the parent TbdmCodeViewModel.C_Code.
    /// Unlike the create and update models, I_Sort is nullable here and C_IsSys and C_Default have
    /// no default of "0", so they can read as null.
    /// </summary>
    public class TbdmDetailCode
    {
        /// <summary>
        /// 主类CODE
        /// </summary>
        public string C_MainCode { get; set; }

        /// <summary>
        /// 类型Code
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 内部值
        /// </summary>
        public string C_Value { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 是否系统内置 0非内置 1系统内置
        /// </summary>
        public string C_IsSys { get; set; }

        /// <summary>
        /// 是否默认 0非默认 1默认
        /// </summary>
        public string C_Default { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }

    }
}
