/*
 * Output shape of a store move: the previous and current store codes each come with a display
 * name, next to the creator id, a user name and a remark.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TdevDevStoreMigrateViewModel:BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// Number code is returned here, though the migrate search model offers no filter on it.
        /// </summary>
        public string C_NumberCode { get; set; }
        public string C_LastStoreCode { get; set; }
        public string C_LastStoreName { get; set; }
        public string C_CurrentStoreCode { get; set; }
        public string C_CurrentStoreName { get; set; }
        public Guid C_CreateBy { get; set; }
        public string C_UserName { get; set; } //用户的名字
        public DateTime D_CreateOn { get; set; }
        public string C_Remark { get; set; }
    }
}
