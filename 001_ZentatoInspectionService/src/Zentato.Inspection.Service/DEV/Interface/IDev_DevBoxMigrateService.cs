/*
 * Declares the service for dev_DevBoxMigrateModel records, keyed by string, adding only a search
 * that takes dev_DevBoxMigrateSearchModel and returns matching records.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Model.ViewModel.DEV;


namespace Zentato.Inspection.Service.DEV.Interface
{
    public interface Idev_DevBoxMigrateService: IBaseService<dev_DevBoxMigrateModel>,
    IBaseServiceById<dev_DevBoxMigrateModel,string>
    {


        Task<IEnumerable<dev_DevBoxMigrateModel>> GetConditionAsync(dev_DevBoxMigrateSearchModel searchModel);

    }
}
