using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// Message record. User fields are strings and there are no navigations, so related data is
    /// looked up by code. C_ID is not generated here.
    /// </summary>
    public class TSYS_Message
    {
        public TSYS_Message()
        {
            // New messages start valid ("1"), user-sent (generation type 1) and with processing
            // status 0. An object initializer or a row read by EF Core overwrites these.
            C_Status = "1";
            I_GenerationType = 1;
            I_MsgStatus = 0;
        }
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string C_ID { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string C_LicenseCode { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string C_Content { get; set; }

        /// <summary>
        /// 源商户/设备编码
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 消息类型编码
        /// </summary>
        public string C_MsgTypeCode { get; set; }

        /// <summary>
        /// 消息主题
        /// </summary>
        public string C_Subject { get; set; }

        /// <summary>
        /// 消息创建时间
        /// </summary>
        public DateTime? D_MsgCreateOn { get; set; }
        /// <summary>
        /// 处理编码
        /// </summary>
        public string C_GenerationCode { get; set; }
        /// <summary>
        /// 1、用户发送;2、系统推送;3、系统生成;
        /// </summary>
        public int? I_GenerationType { get; set; }
        /// <summary>
        /// 处理状态
        /// </summary>
        public int? I_MsgStatus { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 状态,0:无效;1有效
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// 创建用户
        /// </summary>
        public string C_CreateBy { get; set; }

        /// <summary>
        /// 创建者姓名
        /// </summary>
        public string C_Creator { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }


        /// <summary>
        /// 更新用户
        /// </summary>
        public string C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 修改者姓名
        /// </summary>
        public string C_Modifier { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }








    }
}
