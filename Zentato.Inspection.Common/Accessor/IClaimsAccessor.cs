/*
 * The current user's identity, implemented by ClaimsAccessor and registered as scoped in
 * AddInspection.
 */
using System;

namespace Zentato.Inspection.Common.Accessor.Interface
{
    /// <summary>
    /// 当前登录用户
    /// </summary>
    public interface IClaimsAccessor
    {
        Guid ApiUserId { get; }
        string ApiUserName { get; }
        string Linsence { get; }
        string LicenseTypeCode { get; }
        string OrganizeId { get; }
    }
}
