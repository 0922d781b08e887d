/*
 * Update request for a role; DataAnnotations validation rejects it when C_LicenseCode or C_Name is
 * null, empty or whitespace, using the messages given.
 */
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.ViewModel
{
    public class TsysRoleUpdateViewModel
    {
        [Required(ErrorMessage = "C_LicenseCode 字段不能为空！")]
        public string C_LicenseCode { get; set; }

        [Required(ErrorMessage = "C_Name 字段不能为空！")]
        public string C_Name { get; set; }
        public string C_Description { get; set; }
        public int? I_Sort { get; set; }
        /// <summary>
        ///  0：启用，1：禁用
        /// </summary>
        public string C_Status { get; set; }
    }
}
