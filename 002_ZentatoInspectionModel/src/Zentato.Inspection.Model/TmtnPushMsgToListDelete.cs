/*
 * Pairs one store code with a list of push-person codes.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TmtnPushMsgToListDelete
    {
        public string C_DevStoreCode { get; set; }
        public List<string> pushPersonList { get; set; }
    }
}
