using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// orgCode is a non-nullable Guid, so every search carries a value for it, even when unset.
    /// </summary>
    public class TpntStoreSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 门店名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }
        
        /// <summary>
        /// 组织CODE
        /// </summary>
        public Guid orgCode { get; set; }
    }
}
