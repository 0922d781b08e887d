/*
 * Describes one monitoring device for display: identity codes, template and store links with their
 * names, type and type name, snapshot and video addresses, sort order, audit fields, a run status
 * and a record status. C_Type holds the numeric type as a string and C_TypeName holds its display
 * text; whoever fills the model sets both.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel.VMC
{
    public class VmcCameraViewModel : BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_CameraNo { get; set; }
        public string C_QRCode { get; set; }
        public string C_MachineCode { get; set; }
        public DateTime? D_ProdDate { get; set; }
        public string C_CameraTempCode { get; set; }
        public string C_CameraTempName { get; set; }
        public string C_StoreCode { get; set; }
        public string C_StoreName { get; set; }
        /// <summary> 监控类型：1国标摄像头，2718摄像头，3自动发码机，4纸巾机，5餐巾机 </summary>
        public string C_Type { get; set; }
        public string C_TypeName { get; set; }
        /// <summary>
        /// A separate string from C_Type; nothing here keeps the two in step.
        /// </summary>
        public string TypeValue { get; set; }
        public string C_SnapURL { get; set; }
        public string C_VideoURL { get; set; }
        public string C_M3u8URL { get; set; }
        public string C_Serial { get; set; }
        public string C_CameraCode { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_RunStatus { get; set; }
        public string C_Status { get; set; }

    }
}
