/*
 * User read model with login, contact and organization fields; unlike the update model, it has the
 * C_UserID key and a single UserRole.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TsysUserViewModel : BaseViewModel
    {
        public Guid C_UserID { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_Post { get; set; }
        public string C_UserName { get; set; }
        public string C_WechatID { get; set; }
        public string C_WxopenID { get; set; }
        public string C_ProgramID { get; set; }
        public string C_Password { get; set; }
        public string C_Name { get; set; }
        public int I_Render { get; set; }
        public string C_IDNum { get; set; }
        public Guid? C_OrgCode { get; set; }
        public string C_ImagePath { get; set; }
        public DateTime? D_Birthday { get; set; }
        public string C_Address { get; set; }
        public int? I_Sort { get; set; }
        public string C_Mobile { get; set; }
        public string C_Phone { get; set; }
        public string C_Email { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// A non-nullable Guid, so it reads as Guid.Empty when never set, and it holds only one
        /// role even where TsysUserUpdateViewModel lists several.
        /// </summary>
        public Guid UserRole { get; set; }
    }
}
