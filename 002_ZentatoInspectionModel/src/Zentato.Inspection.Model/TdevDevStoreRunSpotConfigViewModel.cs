using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设施运行参数设置视图模型
    /// </summary>
    public class TdevDevStoreRunSpotConfigViewModel
    {
        /// <summary>
        /// 运行参数列表
        /// </summary>
        public IEnumerable<RunSpotConfig> RunSpotConfigList { get; set; }
    }
}
