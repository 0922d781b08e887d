/*
 * A camera record keyed by a string ID, with identifying codes, store and template codes,
 * snapshot, video and M3u8 URLs, and run and record status. It has no navigation properties, so
 * related records are found by their string codes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_Camera
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_CameraNo { get; set; }
        public string C_QRCode { get; set; }
        public string C_MachineCode { get; set; }
        public DateTime? D_ProdDate { get; set; }
        public string C_CameraTempCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Type { get; set; }
        public string C_SnapURL { get; set; }
        public string C_VideoURL { get; set; }
        public string C_M3u8URL { get; set; }
        public string C_Serial { get; set; }
        public string C_CameraCode { get; set; }
        public Nullable<int> I_Sort { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// The audit fields here are strings, not the Guids used by TSYS_User. They cannot be
        /// joined to C_UserID without converting.
        /// </summary>
        public string C_CreateBy { get; set; }
        public System.DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public Nullable<System.DateTime> D_LastUpdatedOn { get; set; }
        public string C_RunStatus { get; set; }
        public string C_Status { get; set; }
    }
}
