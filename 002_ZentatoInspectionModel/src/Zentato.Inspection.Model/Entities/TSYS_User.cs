/*
 * A user record keyed by a Guid, holding profile and contact fields, a password string, and audit
 * fields that point back to users. It also has navigation properties to a license, an organization
 * and many related record types. Most related types appear as two collections, usually one for
 * rows this user created and one for rows this user last updated. Each pair matches the two user
 * references those types carry, as TSYS_Version and TSYS_UserRole show. The constructor fills
 * every collection so callers can add to them at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_User
    {
        /// <summary>
        /// C_UserID is the key, and the Guid references in this and other types (C_CreateBy,
        /// C_UserCode and the like) point at it.
        /// </summary>
        [Key]
        public Guid C_UserID { get; set; }
        /// <summary>
        /// A string code whose matching navigation is C_LicenseCodeNavigation. The foreign key is a
        /// string here, while the other references are Guids.
        /// </summary>
        public string C_LicenseCode { get; set; }
        public string C_Post { get; set; }
        public string C_UserName { get; set; }
        public string C_WechatID { get; set; }
        public string C_WxopenID { get; set; }
        public string C_ProgramID { get; set; }
        /// <summary>
        /// EncryptUtil.Verify expects its first argument in uppercase MD5 hex. A value kept here
        /// for that check must be stored as EncryptUtil.Encrypt output, or the comparison will
        /// fail.
        /// </summary>
        public string C_Password { get; set; }
        public string C_Name { get; set; }
        public int I_Render { get; set; }
        public string C_IDNum { get; set; }
        /// <summary>
        /// Nullable, so a user may have no organization. C_OrgCodeNavigation is then null as well.
        /// </summary>
        public Guid? C_OrgCode { get; set; }
        public string C_ImagePath { get; set; }
        /// <summary>
        /// Nullable like several other profile fields. Code reading D_Birthday or I_Sort must
        /// handle a missing value.
        /// </summary>
        public DateTime? D_Birthday { get; set; }
        public string C_Address { get; set; }
        public int? I_Sort { get; set; }
        public string C_Mobile { get; set; }
        public string C_Phone { get; set; }
        public string C_Email { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// The creating user's Guid is a required value type. Every user, including the first one,
        /// must hold some Guid here, and C_CreateByNavigation resolves it.
        /// </summary>
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// C_LastUpdatedBy and D_LastUpdatedOn are nullable and go together. Both stay null on a
        /// record that has never been updated.
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        /// <summary>
        /// The four single references are left null by the constructor. They hold an object only
        /// once they are assigned or loaded.
        /// </summary>
        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TSYS_License C_LicenseCodeNavigation { get; set; }
        public virtual TSYS_Org C_OrgCodeNavigation { get; set; }
        /// <summary>
        /// The other side of the self-reference: the users whose creator is this user. The next
        /// line holds the users this user last updated.
        /// </summary>
        public virtual ICollection<TSYS_User> InverseC_CreateByNavigation { get; set; }
        public virtual ICollection<TSYS_User> InverseC_LastUpdatedByNavigation { get; set; }
        /// <summary>
        /// From here on, each X_CreateByNavigations / X_LastUpdatedByNavigations pair collects the
        /// rows of type X whose creator or last updater is this user.
        /// </summary>
        public virtual ICollection<TBDM_CodeDetail> TBDM_CodeDetailC_CreateByNavigations { get; set; }
        public virtual ICollection<TBDM_CodeDetail> TBDM_CodeDetailC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TBDM_CodeMain> TBDM_CodeMainC_CreateByNavigations { get; set; }
        public virtual ICollection<TBDM_CodeMain> TBDM_CodeMainC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TDEV_DevAlertConfig> TDEV_DevAlertConfigC_CreateByNavigations { get; set; }
        public virtual ICollection<TDEV_DevAlertConfig> TDEV_DevAlertConfigC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TDEV_DevDataConfig> TDEV_DevDataConfigC_CreateByNavigations { get; set; }
        public virtual ICollection<TDEV_DevDataConfig> TDEV_DevDataConfigC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TDEV_Device> TDEV_DeviceC_CreateByNavigations { get; set; }
        public virtual ICollection<TDEV_Device> TDEV_DeviceC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TISP_Content> TISP_ContentC_CreateByNavigations { get; set; }
        public virtual ICollection<TISP_Content> TISP_ContentC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TISP_ContentGroup> TISP_ContentGroupG_CreateByNavigations { get; set; }
        public virtual ICollection<TISP_ContentGroup> TISP_ContentGroupG_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TISP_Record> TISP_RecordC_CreateByNavigations { get; set; }
        public virtual ICollection<TISP_Record> TISP_RecordC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TISP_RecordItem> TISP_RecordItemC_CreateByNavigations { get; set; }
        public virtual ICollection<TISP_RecordItem> TISP_RecordItemC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TISP_SecurityItem> TISP_SecurityItemC_CreateByNavigations { get; set; }
        public virtual ICollection<TISP_SecurityItem> TISP_SecurityItemC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TISP_Spot> TISP_SpotC_CreateByNavigations { get; set; }
        public virtual ICollection<TISP_Spot> TISP_SpotC_LastUpdatedByNavigations { get; set; }
        /// <summary>
        /// Single collections such as TISP_SpotContents, TPNT_StoreOrgs and TPRD_Logs have no
        /// paired partner. They link through one user reference only.
        /// </summary>
        public virtual ICollection<TISP_SpotContent> TISP_SpotContents { get; set; }
        /// <summary>
        /// For TISP_SpotUser, the pair covers the creating user and the assigned user (C_UserCode),
        /// not the last updater.
        /// </summary>
        public virtual ICollection<TISP_SpotUser> TISP_SpotUserC_CreateByNavigations { get; set; }
        public virtual ICollection<TISP_SpotUser> TISP_SpotUserC_UserCodeNavigations { get; set; }
        public virtual ICollection<TPNT_Area> TPNT_AreaC_CreateByNavigations { get; set; }
        public virtual ICollection<TPNT_Area> TPNT_AreaC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TPNT_Store> TPNT_StoreC_CreateByNavigations { get; set; }
        public virtual ICollection<TPNT_Store> TPNT_StoreC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TPNT_StoreOrg> TPNT_StoreOrgs { get; set; }
        public virtual ICollection<TPRD_Log> TPRD_Logs { get; set; }
        public virtual ICollection<TPRD_ProdSKU> TPRD_ProdSKUC_CreateByNavigations { get; set; }
        public virtual ICollection<TPRD_ProdSKU> TPRD_ProdSKUC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TPRD_Product> TPRD_ProductC_CreateByNavigations { get; set; }
        public virtual ICollection<TPRD_Product> TPRD_ProductC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TPRD_Type> TPRD_TypeC_CreateByNavigations { get; set; }
        public virtual ICollection<TPRD_Type> TPRD_TypeC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TSYS_License> TSYS_LicenseC_CreateByNavigations { get; set; }
        public virtual ICollection<TSYS_License> TSYS_LicenseC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TSYS_LicenseType> TSYS_LicenseTypeC_CreateByNavigations { get; set; }
        public virtual ICollection<TSYS_LicenseType> TSYS_LicenseTypeC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TSYS_LicenseTypePriv> TSYS_LicenseTypePrivs { get; set; }
        public virtual ICollection<TSYS_Org> TSYS_OrgC_CreateByNavigations { get; set; }
        public virtual ICollection<TSYS_Org> TSYS_OrgC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TSYS_Role> TSYS_RoleC_CreateByNavigations { get; set; }
        public virtual ICollection<TSYS_Role> TSYS_RoleC_LastUpdatedByNavigations { get; set; }
        public virtual ICollection<TSYS_RolePriv> TSYS_RolePrivs { get; set; }
        /// <summary>
        /// These match TSYS_UserRole's C_CreateByNavigation and C_UserCodeNavigation. The first set
        /// holds the links this user created, the second the roles given to this user.
        /// </summary>
        public virtual ICollection<TSYS_UserRole> TSYS_UserRoleC_CreateByNavigations { get; set; }
        public virtual ICollection<TSYS_UserRole> TSYS_UserRoleC_UserCodeNavigations { get; set; }
        /// <summary>
        /// These match TSYS_Version's C_CreateByNavigation and C_LastUpdatedByNavigation.
        /// </summary>
        public virtual ICollection<TSYS_Version> TSYS_VersionC_CreateByNavigations { get; set; }
        public virtual ICollection<TSYS_Version> TSYS_VersionC_LastUpdatedByNavigations { get; set; }


        /// <summary>
        /// Every ICollection property gets an empty HashSet, so a new user starts with zero related
        /// rows instead of null collections. A HashSet also ignores adding the same object twice.
        /// </summary>
        public TSYS_User()
        {
            // Adding a collection property above without initializing it here leaves it null on
            // new instances.
            InverseC_CreateByNavigation = new HashSet<TSYS_User>();
            InverseC_LastUpdatedByNavigation = new HashSet<TSYS_User>();
            TBDM_CodeDetailC_CreateByNavigations = new HashSet<TBDM_CodeDetail>();
            TBDM_CodeDetailC_LastUpdatedByNavigations = new HashSet<TBDM_CodeDetail>();
            TBDM_CodeMainC_CreateByNavigations = new HashSet<TBDM_CodeMain>();
            TBDM_CodeMainC_LastUpdatedByNavigations = new HashSet<TBDM_CodeMain>();
            TDEV_DevAlertConfigC_CreateByNavigations = new HashSet<TDEV_DevAlertConfig>();
            TDEV_DevAlertConfigC_LastUpdatedByNavigations = new HashSet<TDEV_DevAlertConfig>();
            TDEV_DevDataConfigC_CreateByNavigations = new HashSet<TDEV_DevDataConfig>();
            TDEV_DevDataConfigC_LastUpdatedByNavigations = new HashSet<TDEV_DevDataConfig>();
            TDEV_DeviceC_CreateByNavigations = new HashSet<TDEV_Device>();
            TDEV_DeviceC_LastUpdatedByNavigations = new HashSet<TDEV_Device>();
            TISP_ContentC_CreateByNavigations = new HashSet<TISP_Content>();
            TISP_ContentC_LastUpdatedByNavigations = new HashSet<TISP_Content>();
            TISP_ContentGroupG_CreateByNavigations = new HashSet<TISP_ContentGroup>();
            TISP_ContentGroupG_LastUpdatedByNavigations = new HashSet<TISP_ContentGroup>();
            TISP_RecordC_CreateByNavigations = new HashSet<TISP_Record>();
            TISP_RecordC_LastUpdatedByNavigations = new HashSet<TISP_Record>();
            TISP_RecordItemC_CreateByNavigations = new HashSet<TISP_RecordItem>();
            TISP_RecordItemC_LastUpdatedByNavigations = new HashSet<TISP_RecordItem>();
            TISP_SecurityItemC_CreateByNavigations = new HashSet<TISP_SecurityItem>();
            TISP_SecurityItemC_LastUpdatedByNavigations = new HashSet<TISP_SecurityItem>();
            TISP_SpotC_CreateByNavigations = new HashSet<TISP_Spot>();
            TISP_SpotC_LastUpdatedByNavigations = new HashSet<TISP_Spot>();
            TISP_SpotContents = new HashSet<TISP_SpotContent>();
            TISP_SpotUserC_CreateByNavigations = new HashSet<TISP_SpotUser>();
            TISP_SpotUserC_UserCodeNavigations = new HashSet<TISP_SpotUser>();
            TPNT_AreaC_CreateByNavigations = new HashSet<TPNT_Area>();
            TPNT_AreaC_LastUpdatedByNavigations = new HashSet<TPNT_Area>();
            TPNT_StoreC_CreateByNavigations = new HashSet<TPNT_Store>();
            TPNT_StoreC_LastUpdatedByNavigations = new HashSet<TPNT_Store>();
            TPNT_StoreOrgs = new HashSet<TPNT_StoreOrg>();
            TPRD_Logs = new HashSet<TPRD_Log>();
            TPRD_ProdSKUC_CreateByNavigations = new HashSet<TPRD_ProdSKU>();
            TPRD_ProdSKUC_LastUpdatedByNavigations = new HashSet<TPRD_ProdSKU>();
            TPRD_ProductC_CreateByNavigations = new HashSet<TPRD_Product>();
            TPRD_ProductC_LastUpdatedByNavigations = new HashSet<TPRD_Product>();
            TPRD_TypeC_CreateByNavigations = new HashSet<TPRD_Type>();
            TPRD_TypeC_LastUpdatedByNavigations = new HashSet<TPRD_Type>();
            TSYS_LicenseC_CreateByNavigations = new HashSet<TSYS_License>();
            TSYS_LicenseC_LastUpdatedByNavigations = new HashSet<TSYS_License>();
            TSYS_LicenseTypeC_CreateByNavigations = new HashSet<TSYS_LicenseType>();
            TSYS_LicenseTypeC_LastUpdatedByNavigations = new HashSet<TSYS_LicenseType>();
            TSYS_LicenseTypePrivs = new HashSet<TSYS_LicenseTypePriv>();
            TSYS_OrgC_CreateByNavigations = new HashSet<TSYS_Org>();
            TSYS_OrgC_LastUpdatedByNavigations = new HashSet<TSYS_Org>();
            TSYS_RoleC_CreateByNavigations = new HashSet<TSYS_Role>();
            TSYS_RoleC_LastUpdatedByNavigations = new HashSet<TSYS_Role>();
            TSYS_RolePrivs = new HashSet<TSYS_RolePriv>();
            TSYS_UserRoleC_CreateByNavigations = new HashSet<TSYS_UserRole>();
            TSYS_UserRoleC_UserCodeNavigations = new HashSet<TSYS_UserRole>();
            TSYS_VersionC_CreateByNavigations = new HashSet<TSYS_Version>();
            TSYS_VersionC_LastUpdatedByNavigations = new HashSet<TSYS_Version>();
        }
    }
}
