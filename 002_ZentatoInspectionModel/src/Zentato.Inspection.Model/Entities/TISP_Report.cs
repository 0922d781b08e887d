/*
 * Holds a report row for a store: a name, an integer type, a group name, an optional start and end
 * time, and the report body kept as a string in C_Data.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 报表
    /// </summary>
    public class TISP_Report
    {
        [Key]
        public Guid G_ID { get; set; } = Guid.NewGuid();
        public string C_StoreCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Name { get; set; }
        public int I_Type { get; set; }
        public string C_GroupName { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a report may have no time range.
        /// </summary>
        public DateTime? D_Start { get; set; }
        public DateTime? D_End { get; set; }
        public DateTime? D_CreateTime { get; set; }
        public string C_Data { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }

        public virtual TPNT_Store C_StoreCodeNavigation { get; set; }
    }
}
