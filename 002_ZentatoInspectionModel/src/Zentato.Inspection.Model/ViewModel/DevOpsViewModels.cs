/*
 * Holds one row of the full-screen device list: ID, name, a numeric status and the creation time.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 全屏设备运维/报修/巡检的一条记录
    /// </summary>
    public class DevOpsFullScreenRecord
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public int Status { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
