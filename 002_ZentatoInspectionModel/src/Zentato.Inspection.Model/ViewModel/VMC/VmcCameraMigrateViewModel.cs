/*
 * Records one camera move between stores, holding the previous and the current store code and
 * name, with a remark and creator data.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel.VMC
{
    public class VmcCameraMigrateViewModel : BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_CameraCode { get; set; }
        public string C_LastStoreCode { get; set; }
        public string C_LastStoreName { get; set; }
        public string C_CurrentStoreCode { get; set; }
        public string C_CurrentStoreName { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
