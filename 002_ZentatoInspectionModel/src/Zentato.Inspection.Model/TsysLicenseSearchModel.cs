/*
 * License search filter by name and status string.
 */
namespace Zentato.Inspection.Model
{
    public class TsysLicenseSearchModel : BaseSearchModel
    {
        public string C_Name { get; set; }
        public string C_Status { get; set; }
    }
}
