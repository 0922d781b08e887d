using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 巡检记录产生的报警表
    /// </summary>
    public class TISP_RecordAlarm
    {
        /// <summary>
        /// 巡检记录编号
        /// </summary>
        [Required]
        public System.Guid C_InspectionRecordCode { get; set; }
        /// <summary>
        /// 巡检内容项编号
        /// </summary>
        [Required]
        public System.Guid C_SpotContentCode { get; set; }
        /// <summary>
        /// 巡检报警编号
        /// </summary>
        [Key]
        public System.Guid C_ID { get; set; } = System.Guid.NewGuid();

        /// <summary>
        /// Logic Delete Flag : 1:Active,0:Deleted
        /// </summary>
        [Required]
        public char C_Status { get; set; } = '1';
    }
}
