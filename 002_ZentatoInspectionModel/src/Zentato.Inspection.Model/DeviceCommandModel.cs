namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备控制命令
    /// </summary>
    public class DeviceCommandModel
    {
        /// <summary>
        /// 标识符（DeviceID）
        /// </summary>
        public string Topic { get; set; }

        /// <summary>
        /// 控制命令
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// 命令超时时间，单位秒
        /// </summary>
        public int timeOut { get; set; } = 600;
    }
}
