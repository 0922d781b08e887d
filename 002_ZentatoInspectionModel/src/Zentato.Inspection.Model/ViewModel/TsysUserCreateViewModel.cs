/*
 * Create request for a user, built on BaseModel. Validation through the Required attributes fails
 * when C_LicenseCode, C_UserName or C_Name is null, empty or whitespace; every other field is
 * optional. RoleCodeList carries the role Guids to attach and has no validation, so it may be null
 * or empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.ViewModel
{
    public class TsysUserCreateViewModel : BaseModel
    {
        [Required(ErrorMessage = "C_LicenseCode 字段不能为空！")]
        public string C_LicenseCode { get; set; }
        public string C_Post { get; set; }
        [Required(ErrorMessage = "C_UserName 字段不能为空！")]
        public string C_UserName { get; set; }
        public string C_ProgramID { get; set; }
        [Required(ErrorMessage = "C_Name 字段不能为空！")]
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
        public IEnumerable<Guid> RoleCodeList { get; set; }
    }
}
