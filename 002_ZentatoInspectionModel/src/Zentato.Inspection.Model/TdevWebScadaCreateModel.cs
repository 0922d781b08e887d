/*
 * Creation input holding a name, a C_DevCode, content text and a remark.
 */
namespace Zentato.Inspection.Model
{
    public class TdevWebScadaCreateModel
    {
        public string C_Name { get; set; }
        public string C_DevCode { get; set; }
        public string C_Content { get; set; }
        public string C_Remark { get; set; }
    }
}
