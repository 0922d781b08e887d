/*
 * Batch update input pairing one store code, remark and status with a sequence of spot codes.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TdevDevSpotsUpdateModel
    {
        public string C_DevStoreCode { get; set; }
        public IEnumerable<string> SpotCodeList { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }
}
