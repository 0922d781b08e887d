/*
 * Flat list row for a repair order, with its file URL, creation time and status, and with creator
 * and store carried as display names.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TmtnRepairOrderWithImageViewModel : BaseViewModel
    {
        public string C_ID { get; set; }

        public string C_Name { get; set; }

        public string C_DevStoreCode { get; set; }

        public string C_Url { get; set; }

        public DateTime D_CreateOn { get; set; }

        public string C_Status { get; set; }

        public string C_CreateUserName { get; set; }

        public string C_DevStoreName { get; set; }
    }
}
