/*
 * Plan search filters by id, name, C_DevTempCode and store code.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenancePlanSearchModel : BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_StoreCode { get; set; }
        /// <summary>
        /// The initialiser matches bool's default, so unset and false are the same.
        /// </summary>
        public bool IsPublic { get; set; } = false;
    }
}
