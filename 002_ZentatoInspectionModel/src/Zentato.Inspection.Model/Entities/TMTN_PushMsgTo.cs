/*
 * Maps a store code to a push person, a message type and a push type. The class has only creation
 * stamps, with no status or update fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 消息推送对象表
    /// </summary>
    public partial class TMTN_PushMsgTo
    {
        /// <summary>
        ///C_ID
        /// </summary>
        [Key]
        [MaxLength(50)]
        public string C_ID { get; set; }

        /// <summary>
        /// Allows 255 characters, wider than the 50 used for the other three codes.
        /// </summary>
        [MaxLength(255)]
        [Required]
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// Each code is required and must be non-empty. No attribute here prevents the same
        /// combination from being stored twice.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string C_PushPersonCode { get; set; }

        [Required]
        [MaxLength(50)]
        public string C_MsgTypeCode { get; set; }

        [Required]
        [MaxLength(50)]
        public string C_PushTypeCode { get; set; }

        /// <summary>
        /// 创建人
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
        
    }
}
