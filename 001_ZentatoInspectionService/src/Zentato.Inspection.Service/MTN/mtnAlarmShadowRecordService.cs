/*
 * Creates, searches, fetches and deletes alarm shadow records through the injected repository.
 * GetByIdAsync does not query by key directly: it runs the search path with a C_ID filter and
 * paging off, then takes the first hit. Creation and deletion each stage a change and then check
 * the repository's result, throwing a plain Exception when it reports failure. Update and
 * existence checks throw NotSupportedException.
 */
using AutoMapper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.SYS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Repository.MTN.Interface;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Service.MTN.Interface;
using Zentato.Inspection.Model.SearchModel.MTN;

namespace Zentato.Inspection.Service.MTN
{
    /// <summary>
    /// 报警写入保修
    /// </summary>
    public class mtnAlarmShadowRecordService : ImtnAlarmShadowRecordService
    {
        private readonly ImtnAlarmShadowRecordRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        private readonly IUnitOfWork _unitOfWork;

        public mtnAlarmShadowRecordService(
            IClaimsAccessor claims,
            InspectionDbContext sqlDBContext,
            ImtnAlarmShadowRecordRepository repository,
            IMapper mapper,
            IUnitOfWork unitOfWork
        )
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Passes the search model straight to the repository, so any filtering, paging and
        /// projection to AlarmShadowRecordModel happen there.
        /// </summary>
        public async Task<IEnumerable<AlarmShadowRecordModel>> GetConditionAsync(AlarmShadowRecordSearch searchModel)
        {
            return await _repository.GetList(searchModel);
        }

        public async Task CreateOneAsync(AlarmShadowRecordModel viewModel)
        {
            // After mapping, C_ID is replaced with a new GUID string, so any id the caller put in
            // the view model is discarded.
            var content = _mapper.Map<TMTN_AlarmShadowRecord>(viewModel);
            content.C_ID = Guid.NewGuid().ToString();
            _repository.Create(content);
            // Create only stages the entity, and nothing is stored until SaveAsync runs; a false
            // result from SaveAsync becomes an exception rather than a return value.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task<AlarmShadowRecordModel> GetByIdAsync(string id)
        {
            // Paging is turned off so the match cannot fall outside a page window; when no record
            // has this id, FirstOrDefault gives null.
            return (await GetConditionAsync(new AlarmShadowRecordSearch { C_ID = id, IsPagination = false })).FirstOrDefault();
        }

        public async Task DeleteAsync(string id)
        {
            // The record is loaded first so that an unknown id fails with a "not found" message
            // rather than a failed removal.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            var result = await _repository.RemoveAsync(content);
            // RemoveAsync returns a count, and zero or less means nothing was deleted.
            if (result <= 0)
            {
                throw new Exception("删除失败");
            }
        }

        public Task<int> UpdateOneAsync(AlarmShadowRecordModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
