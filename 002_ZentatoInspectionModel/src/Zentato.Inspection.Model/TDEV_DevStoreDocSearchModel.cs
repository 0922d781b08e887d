/*
 * Search filters for documents by id, id list, name, store code and status; a subclass adds a name
 * and mail addresses.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TdevDevStoreDocSearchModel:BaseSearchModel
    {
        public string C_ID { get; set; }
        public List<string> IdList { get; set; }
        public string C_Name { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Status { get; set; }
    }


    /// <summary>
    /// Inherits every filter, so one object both selects documents and names the recipients.
    /// </summary>
    public class SendDevStoreDocToEmailModel: TdevDevStoreDocSearchModel
    {
        public string DevName { get; set; }
        public List<string> Mails { get; set; }
    }
}
