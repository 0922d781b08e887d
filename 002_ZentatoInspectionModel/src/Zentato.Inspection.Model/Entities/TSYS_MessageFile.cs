using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// Media attachment of a message, linked through C_MessageCode to TSYS_Message.C_ID without a
    /// navigation.
    /// </summary>
    public class TSYS_MessageFile
    {
        public TSYS_MessageFile()
        {
            // New rows start valid ("1"). C_ID is not generated here and has to be assigned before
            // insert.
            C_Status = "1";
        }
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string C_ID { get; set; }

        /// <summary>
        /// 消息主键
        /// </summary>
        public string C_MessageCode { get; set; }

        /// <summary>
        /// 多媒体链接
        /// </summary>
        public string C_Url { get; set; }

        /// <summary>
        /// 多媒体类型
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 文本
        /// </summary>
        public string C_Text { get; set; }
        /// <summary>
        /// 状态,0 :无效;1:有效
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// 创建用户
        /// </summary>
        public string C_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 更新用户
        /// </summary>
        public string C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

    }
}
