namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 发送到 RabbitMQ 的消息
    /// </summary>
    public class RabbitMQModel
    {
        /// <summary>
        /// 消息内容（JSON）
        /// </summary>
        public string msgStr { get; set; }
    }
}
