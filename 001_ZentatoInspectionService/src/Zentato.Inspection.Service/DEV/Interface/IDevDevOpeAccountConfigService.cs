/*
 * Declares the service for DEV_DevOpeAccountConfigModel records, keyed by Guid through
 * IBaseServiceById, with extra lookups by store code and by a string id.
 */
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Service.Interface;
using System;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.DEV.Interface
{
    public interface IDevDevOpeAccountConfigService : IBaseService<DEV_DevOpeAccountConfigModel>, IBaseServiceById<DEV_DevOpeAccountConfigModel, Guid>
    {
        Task<DEV_DevOpeAccountConfigModel> GetDevOpeAccountConfigModelAsync(string devStoreCode);
        Task<DEV_DevOpeAccountConfigModel> GetEntityByID(string id);
    }
}
