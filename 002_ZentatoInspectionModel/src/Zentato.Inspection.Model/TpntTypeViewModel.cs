using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Store type. C_Code is the Guid that the TpntStore models hold in C_TypeCode.
    /// </summary>
    public class TpntTypeViewModel : BaseViewModel
    {
        /// <summary>
        /// 门店类型Code
        /// </summary>
        public Guid C_Code { get; set; }

        /// <summary>
        /// 门店类型名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }
    }
}
