/*
 * Records device relocations and lets them be read back or removed. Creating a relocation also
 * changes the device: the device named by C_DevStoreCode is loaded, given the new store code and
 * staged for update. The relocation record is then created, and one SaveAsync call follows both.
 * Filtered listing is left to a repository query that returns view models directly, while the read
 * by id maps the entity itself.
 */
using AutoMapper;
using LinqKit;
using log4net;
using Zentato.Core.Common.Extensions;
using Zentato.Inspection.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 设备搬迁历史接口方法集合
    /// </summary>
    public class TdevDevStoreMigrateService : ITdevDevStoreMigrateService
    {
        private readonly ITdevDevStoreMigrateRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        private readonly ITmtnDevOpsRecordRepository _tmtnDevOpsRecordRepository;
        private readonly ITdevDevStoreRepository _tdevDevStoreRepository;

        public TdevDevStoreMigrateService(ITmtnDevOpsRecordRepository tmtnDevOpsRecordRepository, IClaimsAccessor claims, InspectionDbContext sqlDBContext, ITdevDevStoreMigrateRepository repository, IMapper mapper, ITdevDevStoreRepository tdevDevStoreRepository)
        {
            this._repository = repository;
            this._mapper = mapper;
            this._claims = claims;
            _sqlDBContext = sqlDBContext;
            _tmtnDevOpsRecordRepository = tmtnDevOpsRecordRepository;
            _tdevDevStoreRepository = tdevDevStoreRepository;
        }

        #region 实现接口

        /// <summary>
        /// Throws before staging anything if the device cannot be found, so no relocation is
        /// recorded for an unknown device code.
        /// </summary>
        public async Task CreateOneAsync(TdevDevStoreMigrateViewModel viewModel)
        {
            var id = Guid.NewGuid().ToString();
            var content = _mapper.Map<TDEV_DevStoreMigrate>(viewModel);
            var devStore = await _tdevDevStoreRepository.GetByIdAsync(viewModel.C_DevStoreCode);
            if (devStore == null)
            {
                throw new Exception("创建失败，没有找到要移机的设备");
            }
            // The device takes C_CurrentStoreCode as its store code; this update is only staged at
            // this point.
            devStore.C_StoreCode = viewModel.C_CurrentStoreCode;
            _tdevDevStoreRepository.Update(devStore);
            // Key and creation audit fields are set after mapping, so values mapped from the view
            // model cannot override them.
            content.C_ID = id;
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            _repository.Create(content);

            // SaveAsync is called on the relocation repository only, after both the device update
            // and the new record are staged; a false result throws.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        //获取条件
        public async Task<IEnumerable<TdevDevStoreMigrateViewModel>> GetConditionAsync(TdevDevStoreMigrateSearchModel searchModel)
        {
            // Filtering, paging and mapping to view models all happen inside this repository call;
            // nothing is added here.
            var dtoList = await _repository.GetDevStoreMigrateList(searchModel);
          
            return dtoList;
        }

        public async Task<TdevDevStoreMigrateViewModel> GetByIdAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevDevStoreMigrateViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// Removes the relocation row outright; the device's store code set at creation is left
        /// unchanged.
        /// </summary>
        public async Task DeleteAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            _repository.Delete(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Not supported and always throws NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevDevStoreMigrateViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        #endregion 实现接口
    }
}
