using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// Name-only list of run spot configs; RunSpotConfigList stays null unless it is set.
    /// </summary>
    public class TdevDevOpeAccountConfigNameViewModel
    {
        /// <summary>
        /// 运行点配置集合
        /// </summary>
        public IEnumerable<RunSpotConfigName> RunSpotConfigList { get; set; }
    }

    /// <summary>
    /// Holds only Label, Name and BReadDevSpot from RunSpotConfig.
    /// </summary>
    public class RunSpotConfigName
    {
        /// <summary>
        /// label名称
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// 读取signal name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 是否读取设备信号
        /// </summary>
        public bool BReadDevSpot { get; set; }
    }
}
