namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Records one move of an inspection box from CLastStoreCode to CCurrentStoreCode. DCreateOn is
    /// a string here, not a DateTime as in AiBoxModel, so no date format is enforced.
    /// </summary>
    public class AddAIBoxMigrateModel
    {
        /// <summary>
        /// 标识符
        /// </summary>
        public string CId { get; set; }

        /// <summary>
        /// 巡检盒名称
        /// </summary>
        public string CName { get; set; }

        /// <summary>
        /// 巡检盒编码
        /// </summary>
        public string CAiboxCode { get; set; }

        /// <summary>
        /// 上一次店铺编号
        /// </summary>
        public string CLastStoreCode { get; set; }

        /// <summary>
        /// 现在的店铺编号
        /// </summary>
        public string CCurrentStoreCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string CRemark { get; set; }

        /// <summary>
        /// 迁移人信息
        /// </summary>
        public string CCreateBy { get; set; }

        /// <summary>
        /// 迁移时间
        /// </summary>
        public string DCreateOn { get; set; }
    }
}
