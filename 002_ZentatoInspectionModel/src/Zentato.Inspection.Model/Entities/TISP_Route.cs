using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 线路
    /// </summary>
    public class TISP_Route
    {
        /// <summary>
        /// 店铺code
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 线路名称
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string C_Name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [MaxLength(500)]
        public string C_Remark { get; set; }

        /// <summary>
        /// 线路图片URL
        /// </summary>
        [MaxLength(100)]
        public string C_ImageUrl { get; set; }
        /// <summary>
        /// 线路编号
        /// </summary>
        [Key]
        public System.Guid C_ID { get; set; } = System.Guid.NewGuid();

        /// <summary>
        /// 创建人
        /// </summary>
        [Required]
        [MaxLength(50)]
        public System.Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public System.DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 最后更新人
        /// </summary>
        [MaxLength(50)]
        public System.Guid C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public System.DateTime D_LastUpdatedOn { get; set; }

        /// <summary>
        /// Logic Delete Flag : 1:Active,0:Deleted
        /// </summary>
        [Required]
        public char C_Status { get; set; } = '1';

        /// <summary>
        /// The foreign key is named by string literal, so a rename of C_CreateBy must be mirrored
        /// here. Otherwise EF Core cannot find the property and model building fails.
        /// </summary>
        [ForeignKey("C_CreateBy")]
        public virtual TSYS_User UsersCreateBy { get; set; }
        /// <summary>
        /// Both user navigations need their own named key to keep the two relationships apart. A
        /// non-nullable C_LastUpdatedBy makes an updater required even on a never-updated route.
        /// </summary>
        [ForeignKey("C_LastUpdatedBy")]
        public virtual TSYS_User UsersLastUpdatedBy { get; set; }
    }
}
