/*
 * Pairs a license code with a large-screen template code; unlike most search models here, it has
 * no base class.
 */
namespace Zentato.Inspection.Model.SearchModel.SYS
{
    public  class LicenseLargeScreenTemplateSearch
    {
        /// <summary>
        /// 机构编码
        /// </summary>
        public string C_LicenseCode { get; set; }

        /// <summary>
        /// 模板编码
        /// </summary>
        public string C_LargeScreenTemplateCode { get; set; }
    }
}
