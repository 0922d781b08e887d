using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// Job post. G_ID gets a new Guid at construction, so a post has a key before saving. The
    /// last-updated pair is non-nullable, so it holds default values until set. C_Status is limited
    /// to one character.
    /// </summary>
    public class TSYS_Post
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public Guid G_ID { get; set; } = Guid.NewGuid();
        /// <summary>
        /// 代码
        /// </summary>   
        [Required]
        [MaxLength(20)]
        public string C_Code { get; set; }
        /// <summary>
        /// 名称
        /// </summary>  
        [Required]
        [MaxLength(50)]
        public string C_Name { get; set; }
        /// <summary>
        /// 排序
        /// </summary>   
        [Required]
        public int I_Sort { get; set; }
        /// <summary>
        /// 备注
        /// </summary>  
        [MaxLength(100)]
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>  
        [Required]
        public Guid G_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary> 
        [Required]
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 更新人
        /// </summary>  
        public Guid G_LastUpdatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>  
        public DateTime D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 状态,0:无效;1:有效
        /// </summary>  
        [Required]
        [MaxLength(1)]
        public string C_Status { get; set; }
    }
}
