/*
 * Adds the alarm time as text, the alarm content and a mail list, which stays null until assigned,
 * to every alarm-order filter.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.SearchModel.MTN
{
    public class SendAlarmOrderModel : AlarmOrderSearchModel
    {
        public string AlarmTime { get; set; }

        public string AlarmContent { get; set; }

        public List<string> Mails { get; set; }
    }
}
