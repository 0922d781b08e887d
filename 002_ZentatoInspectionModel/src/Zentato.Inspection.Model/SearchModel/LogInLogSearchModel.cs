/*
 * Holds login-log search filters by user name and account number.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class LogInLogSearchModel: BaseSearchModel
    {
        public string C_UserName { get; set; }

        public string C_AccountNumber { get; set; }
    }
}
