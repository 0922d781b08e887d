using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// C_URL and C_DevStoreCode are limited to 50 characters and C_Subject to 255. C_Content is
    /// required, but C_MessageCode, C_Content and C_PushTypeCode carry no length limit. C_Status
    /// defaults to "1" and the audit ids are Guid values.
    /// </summary>
    public class TMTN_PushMsgResult
    {
        /// <summary>
        /// 主键
        /// </summary>   
        [Key]
        [MaxLength(50)]
        public string C_ID { get; set; }

        /// <summary>
        /// 主消息编号
        /// </summary>
        public string C_MessageCode { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary> 
        [Required]
        public string C_Content { get; set; }

        /// <summary>
        /// 推送目标
        /// </summary> 
        [MaxLength(50)]
        [Required]
        public string C_PushMsgToCode { get; set; }

        /// <summary>
        /// 推送类型
        /// </summary>
        public string C_PushTypeCode { get; set; }

        /// <summary>
        /// 详情链接
        /// </summary> 
        [MaxLength(50)]
        public string C_URL { get; set; }

        /// <summary>
        /// 目标商户/设备
        /// </summary> 
        [MaxLength(50)]
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 消息类型
        /// </summary> 
        [MaxLength(50)]
        public string C_MsgTypeCode { get; set; }

        /// <summary>
        /// 消息主题
        /// </summary> 
        [MaxLength(255)]
        public string C_Subject { get; set; }

        /// <summary>
        /// 创建者
        /// </summary>
        [Display(Name = "创建人")]
        [Required]
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Display(Name = "创建时间")]
        [Required]
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 更新人
        /// </summary> 
        [Display(Name = "更新者")]
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary> 
        [Display(Name = "更新时间")]
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 状态
        /// </summary> 
        [Display(Name = "状态")]
        [Required]
        [MaxLength(1)]
        public string C_Status { get; set; } = "1";

    }
}
