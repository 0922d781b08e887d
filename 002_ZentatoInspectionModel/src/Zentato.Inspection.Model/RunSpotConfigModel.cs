namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Run-log spot settings. Value holds the warning threshold as a string, not a number. The
    /// DevSpot fields describe a linked device spot; BReadDevSpot defaults to false, so linking is
    /// off unless set.
    /// </summary>
    public class RunSpotConfig
    {
        /// <summary>
        /// 标签
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// 测点名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 预警值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 是否启用运行日志关联设备测点
        /// </summary>
        public bool BReadDevSpot { get; set; } = false;
        /// <summary>
        /// 设备测点ID
        /// </summary>
        public string DevSpotId { get; set; }
        /// <summary>
        /// 设备测点名称
        /// </summary>
        public string DevSpotName { get; set; }
        /// <summary>
        /// 所属组名
        /// </summary>
        public string DevSpotGroupName { get; set; }
        /// <summary>
        /// 所属组单元名
        /// </summary>
        public string DevSpotUnitName { get; set; }
        /// <summary>
        /// 设备测点编号
        /// </summary>
        public string DevSpotBoxNo { get; set; }

    }
}
