namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// Message parameters; sort is nullable, so an omitted order stays null instead of 0. All ids
    /// are strings.
    /// </summary>
    public class SendComRabbitMQParam
    {
        /// <summary>
        /// 触发器id
        /// </summary>
        public string EveId { get; set; }

        /// <summary>
        /// 设备箱id
        /// </summary>
        public string BoxId { get; set; }

        /// <summary>
        /// 命令id
        /// </summary>
        public string cmdId { get; set; }

        /// <summary>
        /// 串口参数
        /// </summary>
        public string pms { get; set; }

        /// <summary>
        /// 通信协议
        /// </summary>
        public string protocol { get; set; }

        /// <summary>
        /// 命令排序
        /// </summary>
        public int? sort { get; set; }
    }
}
