using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 用户
    /// </summary>
    public class TsysUserSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 用户 ID (UNIQUE IDENTIFIER)
        /// </summary>
        public Guid C_UserID { get; set; }

        /// <summary>
        /// 微信Openid
        /// </summary>
        public string WxOpenId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string C_Password { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string C_Mobile { get; set; }

        /// <summary>
        /// 工作组织代码 (UNIQUE IDENTIFIER)
        /// </summary>
        public Guid G_OrganizeCode { get; set; }
    }
}
