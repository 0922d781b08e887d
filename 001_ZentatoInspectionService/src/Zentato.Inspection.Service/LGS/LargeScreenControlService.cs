/*
 * Maintains large-screen control records, stored as TLGS_LargeScreenControl entities, with the
 * same audit-stamping and soft-delete pattern as the other large-screen services. Single create,
 * update and delete each queue one change and commit it with the repository's SaveAsync, throwing
 * when that returns false. SaveAsync accepts a list and splits it into inserts and updates by
 * whether C_ID is empty, committing them together in one save. DeleteByLargeScreenCodeAsync
 * removes every control row sharing a screen code through a separate repository call.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository.LGS.Interface;
using Zentato.Inspection.Service.LGS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.LGS
{
    public class LargeScreenControlService : ILargeScreenControlService
    {
        /// <summary>
        /// Queues creates and updates and commits them on SaveAsync; it also exposes a bulk delete
        /// by large-screen code.
        /// </summary>
        private readonly ILargeScreenControlRepository _repository;

        private readonly IMapper _mapper;

        private readonly IClaimsAccessor _claims;

        private readonly InspectionDbContext _sqlDBContext;

        public LargeScreenControlService(IClaimsAccessor claims, InspectionDbContext sqlDBContext, ILargeScreenControlRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
        }

        /// <summary>
        ///  获取大屏幕配置列表
        /// </summary>
        public async Task<IEnumerable<LargeScreenControlViewModel>> GetConditionAsync(LargeScreenControlSearch searchModel)
        {
            var list = await _repository.GetConditionAsync(searchModel);
            return list;
        }

        /// <summary>
        ///  创建一行
        /// </summary>
        public async Task CreateOneAsync(LargeScreenControlViewModel viewModel)
        {
            var content = _mapper.Map<TLGS_LargeScreenControl>(viewModel);
            // Set after mapping, so a client-supplied C_ID is replaced by a new GUID.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.C_Creator = _claims.ApiUserName;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";

            _repository.Create(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }

        }
        /// <summary>
        ///  更新一行
        /// </summary>
        public async Task UpdateAsync(LargeScreenControlViewModel viewModel, string Id)
        {
            var content = await _repository.GetByIdAsync(Id);
            if (content == null)
                throw new Exception("没有此数据");

            _mapper.Map(viewModel, content);
            // A null Linsence records the caller's user id; otherwise the fixed identifier is
            // stored as the last updater.
            content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId.ToString() : "6e864cbc-5252-11ec-8681-fa163e02b3e4";
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;

            _repository.Update(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        ///  保存一行
        /// </summary>
        public async Task SaveAsync(List<LargeScreenControlViewModel> viewModel)
        {
            // Any exception inside, whether a missing row, a false save or a repository error, is
            // replaced by one generic exception, so callers see a single message for every
            // failure.
            try
            {
                foreach (var item in viewModel)
                {
                    // An empty or null C_ID means a new row; for example, items with C_ID "" and
                    // "a" give one insert and one update, committed by the single save below.
                    if (string.IsNullOrEmpty(item.C_ID))
                    {
                        var content = _mapper.Map<TLGS_LargeScreenControl>(item);
                        content.C_ID = Guid.NewGuid().ToString();
                        content.C_CreateBy = _claims.ApiUserId.ToString();
                        content.C_Creator = _claims.ApiUserName;
                        content.D_CreateOn = DateTime.Now;
                        content.C_Status = "1";

                        _repository.Create(content);
                    }
                    else
                    {
                        // Rows are loaded one at a time; if any id is not found, the exception is
                        // raised before the repository save is reached.
                        var content = await _repository.GetByIdAsync(item.C_ID);
                        if (content == null)
                            throw new Exception("没有此数据");

                        _mapper.Map(item, content);
                        content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId.ToString() : "6e864cbc-5252-11ec-8681-fa163e02b3e4";
                        content.D_LastUpdatedOn = DateTime.Now;
                        content.C_Modifier = _claims.ApiUserName;

                        _repository.Update(content);
                    }
                }

                // One save for the whole batch, so the inserts and updates queued by the loop are
                // committed together rather than per item.
                var result = await _repository.SaveAsync();
                if (!result)
                {
                    throw new Exception("创建失败");
                }
            }
            catch (Exception)
            {
                throw new Exception("创建异常");
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public async Task DeleteAsync(string id)
        {
            // Soft delete: the row stays and its status becomes "0" along with the modifier
            // details.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
                throw new Exception("数据库中没有此数据");
            content.C_LastUpdatedBy = _claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;
            content.C_Status = "0";

            _repository.Update(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 批量删除 根据大屏编码
        /// </summary>
        public async Task DeleteByLargeScreenCodeAsync(string LargeScreenCode)
        {
            // Existence is checked first, so a code with no rows returns quietly and never reaches
            // the delete call or its failure check.
            var content = await _repository.GetByConditionAsync(t => t.C_LargeScreenCode == LargeScreenCode);
            if (content != null && content.Count() > 0)
            {
                // Deletes by code in one repository call rather than through the tracked Update
                // and SaveAsync path used elsewhere.
                var result = await _repository.DeleteByLargeScreenCodeAsync(LargeScreenCode);
                if (!result)
                {
                    throw new Exception("删除失败");
                }
            }
        }

        /// <summary>
        ///  获取一行
        /// </summary>
        public async Task<LargeScreenControlViewModel> GetByIdAsync(string id)
        {
            var searchModel = new LargeScreenControlSearch();
            // With paging off, the id filter alone selects the row; null is returned when nothing
            // matches.
            searchModel.IsPagination = false;
            searchModel.C_ID = id;
            var list = await _repository.GetConditionAsync(searchModel);
            return list?.FirstOrDefault();
        }

        /// <summary>
        /// Throws NotSupportedException on every call.
        /// </summary>
        public Task<int> UpdateOneAsync(LargeScreenControlViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
