/*
 * Reads the signed-in user from the current request's claims. Each property takes the first claim
 * of its type, so outside a request or without that claim the string properties are null.
 */
using System;
using Microsoft.AspNetCore.Http;
using Zentato.Core.Common.UserClaime;
using Zentato.Inspection.Common.Accessor.Interface;

namespace Zentato.Inspection.Common.Accessor
{
    /// <summary>
    /// 从请求的 HttpContext.User 读取当前登录用户
    /// </summary>
    public class ClaimsAccessor : IClaimsAccessor
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public ClaimsAccessor(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        private string Claim(string type) => _httpContextAccessor.HttpContext?.User?.FindFirst(type)?.Value;

        /// <summary>
        /// A missing or non-Guid claim yields Guid.Empty, so callers cannot tell an absent user id
        /// from an empty one.
        /// </summary>
        public Guid ApiUserId => Guid.TryParse(Claim(UserClaimTypes.ApiUserId), out var id) ? id : Guid.Empty;
        public string ApiUserName => Claim(UserClaimTypes.ApiUserName);
        public string Linsence => Claim(UserClaimTypes.Linsence);
        public string LicenseTypeCode => Claim(UserClaimTypes.LicenseTypeCode);
        public string OrganizeId => Claim(UserClaimTypes.OrganizeId);
    }
}
