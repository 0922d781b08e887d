/*
 * Claim type names that ClaimsAccessor looks up. Each value equals its constant's name, so issued
 * claims must use exactly these strings.
 */
namespace Zentato.Core.Common.UserClaime
{
    /// <summary>
    /// 登录用户的声明类型
    /// </summary>
    public static class UserClaimTypes
    {
        public const string ApiUserId = "ApiUserId";
        public const string ApiUserName = "ApiUserName";
        public const string Linsence = "Linsence";
        public const string LicenseTypeCode = "LicenseTypeCode";
        public const string OrganizeId = "OrganizeId";
    }
}
