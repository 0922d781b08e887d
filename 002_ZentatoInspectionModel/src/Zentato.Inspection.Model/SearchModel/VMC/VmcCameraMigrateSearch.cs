/*
 * Extends BaseSearchModel with camera code and name filters.
 */
namespace Zentato.Inspection.Model.SearchModel.VMC
{
    public class VmcCameraMigrateSearch : BaseSearchModel
    {
        public string C_CameraCode { get; set; }

        public string C_Name { get; set; }
    }
}
