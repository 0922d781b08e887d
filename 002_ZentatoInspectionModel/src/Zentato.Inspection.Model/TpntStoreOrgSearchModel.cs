/*
 * Search filter for store–organisation links by store code and Guid organisation code, added to
 * BaseSearchModel's fields.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TpntStoreOrgSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 许可证CODE
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 组织CODE
        /// </summary>
        public Guid C_OrgCode { get; set; }

    }
}
