namespace Zentato.Inspection.Model.SearchModel.PRD
{
    /// <summary>
    /// 查询标签放置状态model
    /// </summary>
    public class epcModel
    {
        /// <summary>
        /// 标签
        /// </summary>
        public string C_QRCode { get; set; }
    }
}
