/*
 * Handles create, read, update and delete of TSEC_Record rows through one repository, using
 * AutoMapper to convert between entities and view models. Writes stamp audit fields with the
 * caller's ApiUserId and DateTime.Now, pass the entity to the repository and commit with
 * SaveAsync, throwing if it returns false. Update and delete first load the row by id and throw
 * when it is missing, while GetByIdAsync has no such check.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TsecRecordService: ITsecRecordService
    {
        private readonly ITsecRecordRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="claims"></param>
        /// <param name="repository"></param>
        /// <param name="mapper"></param>
        public TsecRecordService(IClaimsAccessor claims, ITsecRecordRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }
        /// <summary>
        /// 创建主表和子表
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TsecRecordViewModel viewModel)
        {

            // A new record gets both creation and last-update stamps, each from its own
            // DateTime.Now call, so the two times can differ slightly.
            var content = _mapper.Map<TSEC_Record>(viewModel);
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _repository.Create(content);
            // A false save result is raised as an exception; on success the method simply
            // completes.
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            // Loading the row first turns an unknown id into an exception instead of calling
            // Delete with null.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此安检记录");
            }
            _repository.Delete(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TsecRecordViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // The mapped sequence is copied into a List before it is returned.
            var contentDtoList = _mapper.Map<IEnumerable<TsecRecordViewModel>>(pagedList);
            return contentDtoList.ToList();
        }

        /// <summary>
        /// 根据Id获取
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TsecRecordViewModel> GetByIdAsync(Guid id)
        {
            // Unlike UpdateAsync and DeleteAsync, this method does no existence check.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TsecRecordViewModel>(content);
            return contentDto;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, TsecRecordUpdateViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此安检记录");
            }
            // The stamps are set before mapping, so if the update model maps onto C_LastUpdatedBy
            // or D_LastUpdatedOn, the mapped values replace these.
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Members the mapping leaves alone keep their loaded values, including the creation
            // stamps.
            _mapper.Map(updateModel, content, typeof(TsecRecordUpdateViewModel), typeof(TSEC_Record));
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// This method, IsExistAsync and GetByConditionAsync throw NotSupportedException when
        /// called.
        /// </summary>
        public Task<int> UpdateOneAsync(TsecRecordViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TsecRecordViewModel>> GetByConditionAsync(Expression<Func<TsecRecordViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
