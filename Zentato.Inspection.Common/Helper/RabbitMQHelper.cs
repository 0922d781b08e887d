/*
 * Publishes one message to a durable direct exchange named in configuration, opening and disposing
 * a new connection and channel on each call. The body is the UTF-8 bytes of msgStr, marked
 * persistent and typed as JSON, and is routed by the configured routing key. Any exception, from
 * connecting through publishing, is swallowed and reported as false.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using RabbitMQ.Client;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// RabbitMQ 消息发送，服务器、交换机与路由键取配置 RabbitMQ:HostName、RabbitMQ:Exchange、RabbitMQ:RoutingKey
    /// </summary>
    public static class RabbitMQHelper
    {
        /// <summary>
        /// 以 direct 交换机发送一条持久消息
        /// </summary>
        /// <returns>发送成功返回 true</returns>
        public static async Task<bool> SnedRabbitMQ_ExchangeDirect(RabbitMQModel model)
        {
            try
            {
                var exchange = HelperSettings.Get("RabbitMQ:Exchange");
                var factory = new ConnectionFactory { HostName = HelperSettings.Get("RabbitMQ:HostName") ?? "localhost" };
                await using var connection = await factory.CreateConnectionAsync();
                await using var channel = await connection.CreateChannelAsync();
                // Declaring before publishing creates the exchange if it is absent. A conflicting
                // declaration of an existing exchange throws, which ends in false.
                await channel.ExchangeDeclareAsync(exchange, ExchangeType.Direct, durable: true);
                var properties = new BasicProperties { Persistent = true, ContentType = "application/json" };
                await channel.BasicPublishAsync(exchange, HelperSettings.Get("RabbitMQ:RoutingKey") ?? "", false, properties, Encoding.UTF8.GetBytes(model.msgStr ?? ""));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
