/*
 * Pairs a camera code with a C_DevStoreCode and an int F_ShootingTime, plus status and creation
 * fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_DevCamera
    {
        [Key]
        public string C_ID { get; set; }
        public string C_CameraCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public int F_ShootingTime { get; set; }
        public string C_Status { get; set; }
        public string C_CreateBy { get; set; }
        public System.DateTime D_CreateOn { get; set; }
        /// <summary>
        /// Both C_CreateBy and C_Creator are kept as separate strings.
        /// </summary>
        public string C_Creator { get; set; }
    }
}
