using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 登录用Model类
    /// </summary>
    public class LoginModel
    {
        /// <summary>
        /// 手机号
        /// </summary>
        [Required(ErrorMessage = "手机号为必填项")]
        public string Mobile { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [Required(ErrorMessage = "密码为必填项")]
        public string Password { get; set; }

        /// <summary>
        /// 微信OpenID
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 权限模块
        /// </summary>
        public string PrivModule { get; set; }
    }
}
