/*
 * Output shape of a spot record with name, remark and creation audit fields.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TdevDevSpotViewModel:BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_SpotCode { get; set; }
        public string C_SpotName { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// A non-nullable Guid, so an unset creator is Guid.Empty, not null.
        /// </summary>
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
