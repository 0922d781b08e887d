using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// Full run spot config list; RunSpotConfig adds Value and the DevSpot fields to what
    /// RunSpotConfigName carries. Value is a string, so any threshold range text passes unchecked
    /// here.
    /// </summary>
    public class TdevDevOpeAccountConfigViewModel
    {
        /// <summary>
        /// 运行点配置集合
        /// </summary>
        public IEnumerable<RunSpotConfig> RunSpotConfigList { get; set; }
    }

    /// <summary>
    /// 运行点配置
    /// </summary>
    public class RunSpotConfig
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
        /// 读取阀值范围
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 是否读取设备信号
        /// </summary>
        public bool BReadDevSpot { get; set; }

        /// <summary>
        /// 配置设备ID
        /// </summary>
        public string DevSpotId { get; set; }

        /// <summary>
        /// 配置设备名称
        /// </summary>
        public string DevSpotName { get; set; }

        /// <summary>
        /// 配置设备组名称
        /// </summary>
        public string DevSpotGroupName { get; set; }

        /// <summary>
        /// 所属设备名称
        /// </summary>
        public string DevSpotUnitName { get; set; }

        /// <summary>
        /// 所属设备箱编号
        /// </summary>
        public string DevSpotBoxNo { get; set; }
    }
}
