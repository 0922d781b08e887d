namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 求助方式-大类 查询条件
    /// </summary>
    public class TbdmCodeDetailSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 许可证CODE
        /// </summary>
        public string C_LicenseCode { get; set; }

        /// <summary>
        /// 类型Code
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string C_Content { get; set; }

    }
}
