using System;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// AI 平台推送的报警记录（全景图与区域数据同 AlarmDataModel）
    /// </summary>
    public class AlmRecordOutput
    {
        /// <summary>
        /// 报警记录ID
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 事件名称
        /// </summary>
        public string Event_Name { get; set; }

        /// <summary>
        /// 设备类型名称
        /// </summary>
        public string Device_TypeName { get; set; }

        /// <summary>
        /// 报警开始时间
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// 全景图ID
        /// </summary>
        public string PanoramaId { get; set; }

        /// <summary>
        /// 检测框图
        /// </summary>
        public string PanoramaUrl { get; set; }

        /// <summary>
        /// ROI区域
        /// </summary>
        public object RoiJson { get; set; }

        /// <summary>
        /// 非ROI区域
        /// </summary>
        public object NonRoiJson { get; set; }

        /// <summary>
        /// 检测框数据
        /// </summary>
        public object DetectionFrameJson { get; set; }
    }
}
