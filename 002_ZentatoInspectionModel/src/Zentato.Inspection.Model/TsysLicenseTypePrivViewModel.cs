/*
 * Privilege links for a license type, in two forms: a flat row that pairs a license type code with
 * one privilege code, and a tree of privilege nodes linked through C_ParentCode and nested through
 * Children.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class LicenseTypePrivViewModel : BaseViewModel
    {
        public string C_LicenseTypeCode { get; set; }
        public string C_PrivilegeCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
    public class TsysLicenseTypePrivViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the top-level nodes; deeper nodes hang off each node's Children.
        /// </summary>
        public IEnumerable<LicenseTypePrivTree> LicenseTypePrivS { get; set; }
        public string LicenseTypeCode { get; set; }
    }
    public class LicenseTypePrivTree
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
        /// <summary>
        /// Starts true on every node unless it is set otherwise.
        /// </summary>
        public bool Open { get; set; } = true;
        /// <summary>
        /// Null unless assigned, so a leaf node may carry null instead of an empty list.
        /// </summary>
        public List<LicenseTypePrivTree> Children { get; set; }
    }
}
