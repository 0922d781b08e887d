using System;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// C_ID is a non-nullable Guid, so an omitted id binds as Guid.Empty, not null.
    /// </summary>
    public class TdevHandSearchModel: BaseSearchModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public Guid C_ID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 运营公司ID
        /// </summary>
        public string C_OrgCode { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; }
    }
}
