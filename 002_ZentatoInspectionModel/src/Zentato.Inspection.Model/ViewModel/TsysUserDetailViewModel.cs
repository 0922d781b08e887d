/*
 * Describes a user in detail for display, combining account fields with role ids and names,
 * license and organisation type, a privilege tree per role and the role-to-hand links.
 * LicenseTypePriv and RoleTypePriv are flat privilege rows that carry a parent code.
 * RoleTypePrivTree has the same fields plus a Children list, so a flat list can be nested by
 * matching each row's C_ParentCode to another row's C_Code. None of these classes builds that
 * tree; they only hold it.
 */
using Zentato.Inspection.Model.ViewModel.SYS;
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    public class TsysUserDetailViewModel : BaseViewModel
    {
        public Guid C_UserID { get; set; }

        public string C_LicenseCode { get; set; }
        public string C_Post { get; set; }
        public string C_UserName { get; set; }
        public string  C_WechatID{ get; set; }

        public string  C_WxopenID{ get; set; }

        public string C_ProgramID { get; set; }
        public string C_Name { get; set; }
        public int I_Render { get; set; }
        public string C_IDNum { get; set; }
        /// <summary>
        /// Non-nullable here, so a user with no organisation shows Guid.Empty rather than null,
        /// unlike the nullable org code in the create model.
        /// </summary>
        public Guid  C_OrgCode { get; set; }
        public string C_ImagePath { get; set; }
        public DateTime? D_Birthday { get; set; }
        public string C_Address { get; set; }
        public int? I_Sort { get; set; }
        public string C_Mobile { get; set; }
        public string C_Phone { get; set; }
        public string C_Email { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// Role ids and role names each come as a single string, while RoleTypePrivS and
        /// RoleHandList hold the structured role data.
        /// </summary>
        public string RoleIds { get; set; }
        public string RoleNames { get; set; }
        /// <summary>
        /// 角色许可
        /// </summary>
        public IEnumerable<RoleTypePrivTree> RoleTypePrivS { get; set; }
        /// <summary>
        /// 客户级别
        /// </summary>
        public string LicenseTypeCode { get; set; }
        public string LicenseTypeName { get; set; }

        public string OrgTypeCode { get; set; }
        public string OrgTypeName { get; set; }
        /// <summary>
        /// 角色许可版本
        /// </summary>
        public  IEnumerable<TSYSRoleHandModel> RoleHandList { get; set; }

    }


    public  class LicenseTypePriv
    {
        public string C_Code { get; set; }
        public string C_ParentCode { get; set; }
        public string C_Module { get; set; }
        public string C_Type { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_PageUrl { get; set; }
        public string C_Remark { get; set; }
    }
    public class RoleTypePriv
    {
        public string C_Code { get; set; }
        public string C_ParentCode { get; set; }
        public string C_Module { get; set; }
        public string C_Type { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_PageUrl { get; set; }
        public string C_Remark { get; set; }
    }
    /// <summary>
    /// Children stays null until it is filled, so code walking the tree must treat a null list as a
    /// leaf.
    /// </summary>
    public class RoleTypePrivTree
    {
        public string C_Code { get; set; }
        public string C_ParentCode { get; set; }
        public string C_Module { get; set; }
        public string C_Type { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_PageUrl { get; set; }
        public string C_Remark { get; set; }
        public List<RoleTypePrivTree> Children { get; set; }
        /// <summary>
        /// Open starts true on every new node, so a UI reading it shows each node expanded unless
        /// it is set otherwise.
        /// </summary>
        public bool Open { get; set; } = true;
    }
}
