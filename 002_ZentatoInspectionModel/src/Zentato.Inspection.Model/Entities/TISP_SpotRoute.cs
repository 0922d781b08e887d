using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System;


namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 点位和路线的管理
    /// </summary>
    public class TISP_SpotRoute
    {
        /// <summary>
        /// 线路编号
        /// </summary>
        public Guid C_RouteCode { get; set; }
        /// <summary>
        /// 点位编号
        /// </summary>
        public Guid C_SpotCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [MaxLength(500)]
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public System.DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 最后更新人
        /// </summary>
        public Guid C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public System.DateTime D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 点位路线编号
        /// </summary>
        [Key]
        public System.Guid C_ID { get; set; } = System.Guid.NewGuid();

        /// <summary>
        /// Logic Delete Flag : 1:Active,0:Deleted
        /// </summary>
        [Required]
        public char C_Status { get; set; } = '1';

        /// <summary>
        /// C_RouteCode pairs with TISP_Route's C_ID. The key is the row's own C_ID, so a route–spot
        /// pair is not kept unique by it.
        /// </summary>
        [ForeignKey("C_RouteCode")]
        public virtual TISP_Route RouteCode { get; set; }
        /// <summary>
        /// C_SpotCode holds the spot's C_Code key, not a C_ID.
        /// </summary>
        [ForeignKey("C_SpotCode")]
        public virtual TISP_Spot SpotCode { get; set; }
        /// <summary>
        /// The property is named by string, so a rename of C_CreateBy must be mirrored here, or EF
        /// Core model building fails.
        /// </summary>
        [ForeignKey("C_CreateBy")]
        public virtual TSYS_User UsersCreateBy { get; set; }
        /// <summary>
        /// With a non-nullable C_LastUpdatedBy, this relationship is required, so each link needs
        /// an updater set.
        /// </summary>
        [ForeignKey("C_LastUpdatedBy")]
        public virtual TSYS_User UsersLastUpdatedBy { get; set; }
    }
}
