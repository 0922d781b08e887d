/*
 * Records the move of a device box to another store and lists past moves. CreateOneAsync assigns a
 * new id and maps the view model to a TDEV_DevBoxMigrate entity. It then loads the box through the
 * box repository, rewrites the box's store code, and stages both the box update and the new
 * migration row before one save. GetConditionAsync passes the search model to the repository,
 * which returns view models directly. The other interface members throw NotImplementedException.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.DEV.Interface;
using Zentato.Inspection.Service.DEV.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.DEV
{
    /// <summary>
    /// 盒子移机Service
    /// </summary>
    public class dev_DevBoxMigrateService : Idev_DevBoxMigrateService
    {
        private readonly Idev_DevBoxMigrateRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        private readonly ITdevBoxRepository _tdevBoxRepository;
        public dev_DevBoxMigrateService(IClaimsAccessor claims,
            InspectionDbContext sqlDBContext,
            Idev_DevBoxMigrateRepository repository,
            IMapper mapper,
            ITdevBoxRepository tdevBoxRepository)
        {
            _repository = repository;
            _tdevBoxRepository = tdevBoxRepository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
        }

        /// <summary>
        /// 创建移机记录
        /// </summary>
        public async Task CreateOneAsync(Model.ViewModel.DEV.dev_DevBoxMigrateModel viewModel)
        {
            // The id is written onto the caller's view model before mapping so the mapped entity
            // carries it, and the caller's object holds the new id afterwards.
            viewModel.C_ID = Guid.NewGuid().ToString();
            var content = _mapper.Map<Model.Entities.TDEV_DevBoxMigrate>(viewModel);
            // The box is fetched using C_DevBoxCode as its key. A missing box stops the move with
            // an exception before anything is handed to the repositories for saving.
            var devStore = await _tdevBoxRepository.GetByIdAsync(viewModel.C_DevBoxCode);
            if (devStore == null)
            {
                throw new Exception("创建失败，没有找到要移机的盒子");
            }
            // Only the box's store code changes, taking C_CurrentStoreCode from the request. The
            // migration record keeps the request's other fields as mapped.
            devStore.C_StoreCode = viewModel.C_CurrentStoreCode;//修改门店
            _tdevBoxRepository.Update(devStore);
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = System.DateTime.Now;
            _repository.Create(content);
            // A single SaveAsync follows both the box update and the record insert, and a false
            // result raises a generic creation-failed exception.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task<IEnumerable<Model.ViewModel.DEV.dev_DevBoxMigrateModel>> GetConditionAsync(Model.ViewModel.DEV.dev_DevBoxMigrateSearchModel searchModel)
        {
            var dtoList = await _repository.GetConditionAsync(searchModel);
            return dtoList;
        }

        public Task DeleteAsync(string id)
        {
            throw new System.NotImplementedException();
        }

        public Task<Model.ViewModel.DEV.dev_DevBoxMigrateModel> GetByIdAsync(string id)
        {
            throw new System.NotImplementedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new System.NotImplementedException();
        }

        public Task<int> UpdateOneAsync(Model.ViewModel.DEV.dev_DevBoxMigrateModel viewModel, params string[] fields)
        {
            throw new System.NotImplementedException();
        }
    }
}
