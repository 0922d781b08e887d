/*
 * Log search filters by id, type, device code or message, on top of BaseSearchModel.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设施日志搜索模型
    /// </summary>
    public class TdevDevStoreLogSearchModel : BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_Type { get; set; }
        public string C_DeviceCode { get; set; }
        public string C_LogMsg { get; set; }
    }
}
