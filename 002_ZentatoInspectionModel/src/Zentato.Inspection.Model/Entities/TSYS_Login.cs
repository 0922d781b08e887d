using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// Login history row. It is not under #nullable disable, so its strings follow the project's
    /// nullable setting. It has no navigations, and user and license are kept as plain strings.
    /// </summary>
    public class TSYS_Login
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string C_ID { get; set; }
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string C_UserName { get; set; }
        /// <summary>
        /// 用户账号
        /// </summary>
        public string C_AccountNumber { get; set; }
        /// <summary>
        /// 用户类型:手机;web
        /// </summary>
        public string C_Type { get; set; }
        /// <summary>
        /// 登录IP
        /// </summary>
        public string C_IP { get; set; }
        /// <summary>
        /// 登录地址
        /// </summary>
        public string C_Address { get; set; }
        /// <summary>
        /// 登录浏览器
        /// </summary>
        public string C_Browser { get; set; }
        /// <summary>
        /// 登录系统
        /// </summary>
        public string C_OS { get; set; }
        /// <summary>
        /// 角色
        /// </summary>
        public string C_Role { get; set; }
        /// <summary>
        /// 操作信息
        /// </summary>
        public string C_OperationInfo { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string C_LicenseCode { get; set; }
        /// <summary>
        /// 创建用户
        /// </summary>
        public string C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// C_Status has no default here, so whoever writes the row must set it.
        /// </summary>
        public string C_Status { get; set; }



    }
}
