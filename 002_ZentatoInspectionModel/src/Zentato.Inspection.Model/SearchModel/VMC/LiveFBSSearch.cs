/*
 * Holds a video query for one camera over a start and end window. It chooses a download or an
 * online address, and carries a download speed and a playback stream id.
 */
namespace Zentato.Inspection.Model.SearchModel.VMC
{
    /// <summary>
    /// 流媒体服务器接口：视频查询能力
    /// </summary>
    public class LiveFBSSearch
    {
        public string C_Serial { get; set; }

        public string C_CameraCode { get; set; }

        public string VideoStartData { get; set; }

        /// <summary>
        /// Both window bounds are strings, so no date parsing happens in this model.
        /// </summary>
        public string VideoEndData { get; set; }
        /// <summary>
        /// 下载还是在线地址
        /// </summary>
        public bool Download { get; set; } = false;
        /// <summary>
        /// 下载速度
        /// </summary>
        public int DownloadSpeed { get; set; } = 4;
        /// <summary>
        /// 对回放流的控制的StreamId
        /// </summary>
        public string StreamId { get; set; }
    }
}
