/*
 * Extends every message search filter from its base class with a device name and a list of mail
 * addresses.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class SendMessageToEmailModel : TsysMessageSearchModel
    {
        public string DevName { get; set; }
        /// <summary>
        /// 邮箱列表
        /// </summary>
        public List<string> Mails { get; set; }
    }
}
