using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Link of a store to an organisation. C_Type is one of "1" to "4" as a string.
    /// </summary>
    public class TpntStoreOrgViewModel : BaseViewModel
    {
        /// <summary>
        /// 许可证CODE
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 所属组织类型 1 创建人 2 管辖人 3 负责人 4 协管人
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 组织CODE
        /// </summary>
        public Guid C_OrgCode { get; set; }
    }
}
