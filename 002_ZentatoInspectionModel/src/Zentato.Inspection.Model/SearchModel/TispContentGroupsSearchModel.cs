/*
 * Holds content-group filters and has no base class; I_Type is nullable, so it may be left null.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class TispContentGroupsSearchModel
    {
        public string C_Name { get; set; }

        public string C_StoreCode { get; set; }

        public string C_DevStoreCode { get; set; }

        public int? I_Type { get; set; }

        public string C_Status { get; set; }
    }
}
