/*
 * Search filter for message files by id, message code and status.
 */
namespace Zentato.Inspection.Model
{
    public class TsysMessageFileSearchModel : BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_MessageCode { get; set; }
        public string C_Status { get; set; }
    }
}
