/*
 * Role read models. TsysRoleOrgLicenseViewModel repeats every role field instead of inheriting
 * them, and adds license, license type and organization names, so a change to a role field has to
 * be made in both classes.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TsysRoleViewModel : BaseViewModel
    {
        public string C_LicenseCode { get; set; }
        /// <summary>
        /// A Guid key, while C_LicenseCode stays a string.
        /// </summary>
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_Description { get; set; }
        public int? I_Sort { get; set; }
        public string C_Status { get; set; }
    }
    public class TsysRoleOrgLicenseViewModel : BaseViewModel
    {
        public string C_LicenseCode { get; set; }
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_Description { get; set; }
        public int? I_Sort { get; set; }
        public string C_Status { get; set; }
        public string LicenseTypeCode { get; set; }
        public string LicenseName { get; set; }
        public string OrgName { get; set; }
        public string LicenseTypeName { get; set; }
    }

}
