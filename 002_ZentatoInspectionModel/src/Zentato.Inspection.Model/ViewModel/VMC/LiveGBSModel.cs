namespace Zentato.Inspection.Model.ViewModel.VMC
{
    /// <summary>
    /// GB channel with its device info and play addresses. Channel is an int and DeviceOnline a
    /// bool, so missing values read as 0 and false. Each play URL carries a token checked against
    /// that URL.
    /// </summary>
    public class LiveGBSModel
    {
            /// <summary> 通道国标ID </summary>
            public string ChannelID { get; set; }
            /// <summary> 设备国标ID </summary>
            public string DeviceID { get; set; }
            /// <summary> 设备名字 </summary>
            public string DeviceName { get; set; }
            /// <summary> 设备是否在线 </summary>
            public bool DeviceOnline { get; set; }
            /// <summary> NVR上的通道号 </summary>
            public int Channel { get; set; }
            /// <summary> 通道名称 </summary>
            public string Name { get; set; }
            /// <summary> 抓拍图缓存 </summary>
            public string SnapURL { get; set; }
            /// <summary> 设备型号 </summary>
            public string Model { get; set; }
            /// <summary> 通道状态 </summary>
            public string Status { get; set; }
            /// <summary> 视频流唯一标识(为空表示没拉流) </summary>
            public string StreamID { get; set; }
            /// <summary> SMS媒体服务器 </summary>
            public string SMSID { get; set; }
            /// <summary> FLV播放地址(带 ?token=xxx 验证播放, URL和token做了相关联校验) </summary>
            public string FLV { get; set; }
            /// <summary> HLS播放地址(带 ?token=xxx 验证播放, URL和token做了相关联校验) </summary>
            public string HLS { get; set; }
            /// <summary> RTMP播放地址(带 ?token=xxx 验证播放, URL和token做了相关联校验) </summary>
            public string RTMP { get; set; }
            /// <summary> WEBRTC播放地址(带 ?token=xxx 验证播放, URL和token做了相关联校验) </summary>
            public string WEBRTC { get; set; }
            /// <summary> WS_FLV播放地址(带 ?token=xxx 验证播放, URL和token做了相关联校验) </summary>
            public string WS_FLV { get; set; }
    }
}
