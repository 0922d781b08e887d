using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// C_ID is assigned a new Guid when the object is constructed, so every new record has its key
    /// before it is saved.
    /// </summary>
    public class TSEC_Record
    {
        /// <summary>
        /// 主键
        /// </summary>    
        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
        /// <summary>
        /// 安防点
        /// </summary>
        public Guid C_SpotCode { get; set; }

        /// <summary>
        /// 记录内容
        /// </summary>
        public string C_SecurityContent { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [MaxLength(500)]
        public string C_Remark { get; set; }
        /// <summary>
        /// 状态,0:无效;1:有效
        /// </summary>
        [Required]
        public char C_Status { get; set; } = '1';
        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 更新人
        /// </summary>  
        public Guid C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>  
        public DateTime D_LastUpdatedOn { get; set; }
        /// <summary>
        /// C_CreateBy and C_LastUpdatedBy are non-nullable Guids and are mapped as foreign keys to
        /// TSYS_User. A record therefore carries an updater id even before any update, and that id
        /// has to point at a user.
        /// </summary>
        [ForeignKey("C_CreateBy")]
        public virtual TSYS_User UsersCreateBy { get; set; }

        [ForeignKey("C_LastUpdatedBy")]
        public virtual TSYS_User UsersLastUpdatedBy { get; set; }

    }
}
