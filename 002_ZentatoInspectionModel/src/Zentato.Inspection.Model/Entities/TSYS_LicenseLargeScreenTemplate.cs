/*
 * Links a license code to a large-screen template code, with no navigations. Unlike most entities
 * here, it stores C_CreateBy as a string and also keeps a creator name.
 */
using System;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_LicenseLargeScreenTemplate
    {
        public string C_LicenseCode { get; set; }
        public string C_LargeScreenTemplateCode { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Creator { get; set; }
    }
}
