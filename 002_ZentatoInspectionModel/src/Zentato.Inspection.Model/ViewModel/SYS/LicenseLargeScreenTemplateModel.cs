/*
 * Two shapes for linking a license code to large screen templates. The first is a read model
 * holding one link row with both names and its creator data. The second is an add request holding
 * one license code with a list of template codes to link in a single call. Both classes hold data
 * only.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel.SYS
{
    public class LicenseLargeScreenTemplateModel : BaseViewModel
    {
        /// <summary>
        /// 客户编码
        /// </summary>
        public string C_LicenseCode { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string C_LicenseName { get; set; }
        /// <summary>
        /// 客户大屏编码
        /// </summary>
        public string C_LargeScreenTemplateCode { get; set; }
        /// <summary>
        /// 客户大屏名称
        /// </summary>
        public string C_LargeScreenTemplateName { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Creator { get; set; }
    }
    /// <summary>
    /// The list may be null or empty; nothing here checks it.
    /// </summary>
    public class AddLicenseLargeScreenTemplateModel
    {
        /// <summary>
        /// 客户编码
        /// </summary>
        public string C_LicenseCode { get; set; }
        /// <summary>
        /// 客户大屏编码集合
        /// </summary>
        public List<string> LargeScreenTemplateList { get; set; }
    }
}
