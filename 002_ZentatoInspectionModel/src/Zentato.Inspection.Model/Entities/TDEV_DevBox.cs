/*
 * Pairs a box code with C_DevStoreCode under a string key, and records who created the pairing,
 * both as C_CreateBy and C_Creator, and when.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    public partial class TDEV_DevBox
    {
        [Key]
        public string C_ID { get; set; }
        public string C_BoxCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Creator { get; set; }
    }
}
