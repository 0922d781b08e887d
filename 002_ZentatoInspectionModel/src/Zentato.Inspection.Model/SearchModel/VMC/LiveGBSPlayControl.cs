/*
 * Holds a playback control request made of a stream id, a command, and its range and scale
 * parameters.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel.VMC
{
    /// <summary>
    /// 对回放视频的播放进行跳转和快进
    /// </summary>
    public class LiveGBSPlayControl
    {
        public string StreamId { get; set; }
        //以下是参数
        public string Command { get; set; }
        public string Range { get; set; } = "now";
        public int Scale { get; set; } = 2;
    }
}
