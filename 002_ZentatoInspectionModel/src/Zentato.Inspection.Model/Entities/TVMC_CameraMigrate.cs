/*
 * Records a camera moving from one store code to another, with who recorded the move and when.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_CameraMigrate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_CameraCode { get; set; }
        public string C_LastStoreCode { get; set; }
        public string C_CurrentStoreCode { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public System.DateTime D_CreateOn { get; set; }
    }
}
