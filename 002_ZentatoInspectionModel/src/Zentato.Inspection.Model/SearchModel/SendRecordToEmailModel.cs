/*
 * Extends the inspection-record filters with a record id, a device name and a mail list that stays
 * null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.SearchModel
{
    public class SendRecordToEmailModel : TispRecordSearchModel
    {
        public Guid C_ID { get; set; }

        public string DevName { get; set; }

        public List<string> Mails { get; set; }
    }
}
