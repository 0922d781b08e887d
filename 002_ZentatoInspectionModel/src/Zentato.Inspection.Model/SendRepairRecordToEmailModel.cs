/*
 * Repair-record search filters plus a record ID, device name and recipient mail list.
 */
using System.Collections.Generic;
using Basic.Enums;

namespace Zentato.Inspection.Model
{
    public class SendRepairRecordToEmailModel : TmtnRepairOrderRecordSearchModel
    {

        #region

        public string C_ID { get; set; }

        public string DevName { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<string> Mails { get; set; } 
        #endregion
    }
}
