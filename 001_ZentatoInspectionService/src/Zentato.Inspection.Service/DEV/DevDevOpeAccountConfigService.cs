/*
 * Reads store-level configuration records as DEV_DevOpeAccountConfigModel objects through the
 * repository and maps entities to view models with AutoMapper. GetDevOpeAccountConfigModelAsync
 * picks the newest record for a store code. GetEntityByID looks a record up by its string id. Both
 * return null when nothing matches. The remaining interface members throw NotImplementedException.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Repository.DEV.Interface;
using Zentato.Inspection.Service.DEV.Interface;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Core.Common;
using Zentato.Inspection.Common;
using LinqKit;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Service.DEV
{
    public class DevDevOpeAccountConfigService : IDevDevOpeAccountConfigService
    {
        private readonly Idev_DevOpeAccountConfigRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        private readonly ITdevDevStoreRepository _devStoreRepository;
        public DevDevOpeAccountConfigService(IClaimsAccessor claims,
            InspectionDbContext sqlDBContext,
            Idev_DevOpeAccountConfigRepository repository,
            IMapper mapper,
            ITdevDevStoreRepository devStoreRepository)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
            _devStoreRepository = devStoreRepository;
        }

        /// <summary>
        /// 获取门店参数配置
        /// </summary>
        /// <param name="devStoreCode">门店编码</param>
        public async Task<DEV_DevOpeAccountConfigModel> GetDevOpeAccountConfigModelAsync(string devStoreCode)
        {
            // A store can have several config rows, so the rows are sorted by D_CreateOn
            // descending and the first is taken, which gives the latest. For example, rows created
            // on the 1st and the 5th yield the one from the 5th.
            var content = _repository.GetAll().Where(t => t.C_DevStoreCode == devStoreCode).OrderByDescending(t => t.D_CreateOn).FirstOrDefault();
            if (content != null)
            {
                return _mapper.Map<TDEV_DevOpeAccountConfig, DEV_DevOpeAccountConfigModel>(content);
            }
            // A store with no config gives null rather than an exception, so callers must check
            // for null.
            return null;
        }

        public Task CreateOneAsync(DEV_DevOpeAccountConfigModel viewModel)
        {
            throw new NotImplementedException();
        }

        public Task DeleteAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public async Task<DEV_DevOpeAccountConfigModel> GetEntityByID(string id)
        {
            var record = await _repository.GetByConditionAsync(t => t.C_ID == id);
            if (record != null)
            {
                // Only the first matching row is mapped, and any further rows with the same C_ID
                // are ignored.
                var recordDto = _mapper.Map<TDEV_DevOpeAccountConfig, DEV_DevOpeAccountConfigModel>(record.FirstOrDefault());

                return recordDto;
            }

            return null;
        }

        public async Task<DEV_DevOpeAccountConfigModel> GetByIdAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public Task<int> UpdateOneAsync(DEV_DevOpeAccountConfigModel viewModel, params string[] fields)
        {
            throw new NotImplementedException();
        }
    }
}
