/*
 * Two shapes of one user with organisation and roles. TsysUserDetailWithOrgRoleDto is flat, with a
 * single RoleId and RoleName, which fits one row per user-role pair.
 * TsysUserDetailWithOrgRoleViewModel holds the user once, with a Roles collection of RoleDto.
 * Grouping flat rows by C_UserID and collecting each row's RoleId and RoleName gives the nested
 * form; no code here does that mapping.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    public class TsysUserDetailWithOrgRoleViewModel
    {
        public Guid C_UserID { get; set; }

        public string C_LicenseCode { get; set; }
        public string C_Post { get; set; }
        public string C_UserName { get; set; }
        public string C_WechatID { get; set; }
        public string C_WxopenID { get; set; }

        public string C_ProgramID { get; set; }
        public string C_Name { get; set; }
        public int I_Render { get; set; }
        public string C_IDNum { get; set; }
        public Guid? C_OrgCode { get; set; }
        public string C_ImagePath { get; set; }
        public DateTime? D_BirthDay { get; set; }
        public string C_Address { get; set; }
        public int? I_Sort { get; set; }
        public string C_Mobile { get; set; }
        public string C_Phone { get; set; }
        public string C_Email { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// May be null when not filled, since the type does not initialise it.
        /// </summary>
        public IEnumerable<RoleDto> Roles { get; set; }
        public string OrgName { get; set; }
        public string OrgSName { get; set; }
        public string OrgLName { get; set; }
        public string C_Type { get; set; }
    }
    public class RoleDto
    {
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }
    }


    /// <summary>
    /// Carries creator and update fields that the view model lacks, so mapping it to the view model
    /// drops that audit data.
    /// </summary>
    public class TsysUserDetailWithOrgRoleDto
    {
        public Guid C_UserID { get; set; }

        public string C_LicenseCode { get; set; }
        public string C_Post { get; set; }
        public string C_UserName { get; set; }
        public string C_WechatID { get; set; }
        public string C_ProgramID { get; set; }
        public string C_Name { get; set; }
        public int I_Render { get; set; }
        public string C_IDNum { get; set; }

        public Guid? C_OrgCode { get; set; }

        public string C_ImagePath { get; set; }

        public DateTime? D_BirthDay { get; set; }
        public string C_Address { get; set; }
        public int? I_Sort { get; set; }
        public string C_Mobile { get; set; }
        public string C_Phone { get; set; }
        public string C_Email { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }
        /// <summary>
        /// A non-nullable Guid next to the nullable C_OrgCode; when no value is set it reads as
        /// Guid.Empty, not null.
        /// </summary>
        public Guid OrgCode { get; set; }
        public string OrgName { get; set; }
        public string OrgSName { get; set; }
        public string OrgLName { get; set; }
        public string C_Type { get; set; }
    }
}
