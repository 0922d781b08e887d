/*
 * Knowledge search filters by id, name or C_DevTempCode, extending BaseSearchModel.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenanceKnowledgeSearchModel:BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
    }
}
