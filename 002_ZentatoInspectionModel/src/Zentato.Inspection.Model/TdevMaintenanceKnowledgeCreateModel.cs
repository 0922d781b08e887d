/*
 * Creation input for a knowledge entry with name, C_DevTempCode, content, url, remark and status.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenanceKnowledgeCreateModel
    {
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        /// <summary>
        /// The type is one char, not a string.
        /// </summary>
        public char C_Type { get; set; }
        public string C_Content { get; set; }
        public string C_Url { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }
}
