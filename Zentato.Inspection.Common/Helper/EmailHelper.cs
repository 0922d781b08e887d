/*
 * Sends one HTML email per call: it builds the message, connects, sends and disconnects, and the
 * client is disposed even on failure. Every exception is caught and reported as false, including a
 * bad address, an unparsable port or a network error, so callers learn only whether the send
 * succeeded.
 */
using System;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 发送 HTML 邮件，服务器、端口与发件人取自配置 Email:Host、Email:Port、Email:From
    /// </summary>
    public static class EmailHelper
    {
        /// <param name="to">收件人</param>
        /// <param name="title">发件人显示名称</param>
        /// <param name="subject">主题</param>
        /// <param name="htmlBody">HTML 内容</param>
        /// <returns>发送成功返回 true</returns>
        public static bool SendEmail(string to, string title, string subject, string htmlBody)
        {
            try
            {
                var message = new MimeMessage();
                message.From.Add(new MailboxAddress(title ?? string.Empty, HelperSettings.Get("Email:From")));
                // Parse throws on a null or malformed recipient, which makes the method return
                // false.
                message.To.Add(MailboxAddress.Parse(to));
                message.Subject = subject ?? string.Empty;
                message.Body = new BodyBuilder { HtmlBody = htmlBody }.ToMessageBody();

                using var client = new SmtpClient();
                // A missing port setting falls back to 25, and a non-numeric one throws and
                // returns false. SecureSocketOptions.Auto lets MailKit choose TLS from the port
                // and the server's capabilities.
                client.Connect(HelperSettings.Get("Email:Host"), int.Parse(HelperSettings.Get("Email:Port") ?? "25"), SecureSocketOptions.Auto);
                client.Send(message);
                client.Disconnect(true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
