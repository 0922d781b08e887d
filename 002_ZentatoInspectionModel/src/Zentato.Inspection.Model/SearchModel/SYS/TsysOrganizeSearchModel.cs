/*
 * Declares no members, so an instance carries no search criteria.
 */
namespace Zentato.Inspection.Model.SearchModel.SYS
{
    public class TsysOrganizeSearchModel
    {
    }
}
