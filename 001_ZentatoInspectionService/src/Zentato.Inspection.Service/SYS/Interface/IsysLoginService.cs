/*
 * Declares the login log service. It inherits the string-keyed base members and adds a query
 * filtered by LogInLogSearchModel.
 */
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.SYS.Interface
{
    public interface IsysLoginService : IBaseService<sysLoginViewModel>, IBaseServiceById<sysLoginViewModel, string>
    {
        Task<IEnumerable<sysLoginViewModel>> GetConditionAsync(LogInLogSearchModel searchModel);
    }
}
