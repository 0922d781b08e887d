namespace Zentato.Inspection.Model.SearchModel.MTN
{
    /// <summary>
    /// Shadow record filters; C_Type and C_CameraServiceType take the numeric codes listed below as
    /// strings, such as "0" or "5".
    /// </summary>
    public class AlarmShadowRecordSearch : BaseSearchModel
    {
        public string C_ID { get; set; }
        /// <summary>
        /// 实时消息id
        /// </summary>
        public string C_PushMsgResultCode { get; set; }
        public string C_DevCode { get; set; }
        /// <summary>
        /// 影子记录类型(0摄像头, 1广告机, 其他) RT_ShadowRecord.ShadowRecordType
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// KVS视频流供应商(0阿里云, 1海康EHome, 2海康ISUP, 3大华CGW, 4大华NTS, 5Gb28181, 其他) RT_ShadowRecord.CameraServiceType
        /// </summary>
        public string C_CameraServiceType { get; set; }
    }
}
