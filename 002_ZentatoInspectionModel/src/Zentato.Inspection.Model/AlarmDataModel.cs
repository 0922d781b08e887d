namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Property names are lower camel case, unlike the other models, so with default serializer
    /// settings they appear on the wire exactly as written and renaming one changes the field name.
    /// The three Json fields are typed object, so their shape is not checked.
    /// </summary>
    public class AlarmDataModel
    {
        /// <summary>
        /// 设备编码
        /// </summary>
        public string deviceNo { get; set; }

        /// <summary>
        /// 全景图ID
        /// </summary>
        public string panoramaId { get; set; }

        /// <summary>
        /// 检测框图
        /// </summary>
        public string panoramaUrl { get; set; }

        /// <summary>
        /// 报警类型
        /// </summary>
        public string alarmType { get; set; }

        /// <summary>
        /// 报警类型对应的中文名称
        /// </summary>
        public string alarmTypeChineseName { get; set; }

        /// <summary>
        /// 抓拍时间
        /// </summary>
        public string captureTime { get; set; }

        /// <summary>
        /// 报警全景图ID
        /// </summary>
        public string panoramaDataId { get; set; }

        /// <summary>
        /// ROI区域
        /// </summary>
        public object roiJson { get; set; }

        /// <summary>
        /// 非ROI区域
        /// </summary>
        public object nonRoiJson { get; set; }

        /// <summary>
        /// 检测框数据
        /// </summary>
        public object detectionFrameJson { get; set; }
    }

}
