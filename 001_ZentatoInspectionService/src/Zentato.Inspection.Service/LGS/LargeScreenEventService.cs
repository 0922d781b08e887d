/*
 * Records large-screen events as TLGS_LargeScreenEvent rows, singly or in bulk, and updates or
 * soft-deletes them. Unlike the other large-screen services, creation keeps a caller-supplied C_ID
 * and status when present and only fills them in when empty. Every write stamps audit fields from
 * the claims accessor and throws when the repository reports failure. Reads go through the
 * repository's condition query and return view models.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Repository.LGS.Interface;
using Zentato.Inspection.Service.LGS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.LGS
{
    public class LargeScreenEventService : ILargeScreenEventService
    {
        private readonly ILargeScreenEventRepository _repository;

        private readonly IMapper _mapper;

        private readonly IClaimsAccessor _claims;

        private readonly InspectionDbContext _sqlDBContext;

        private readonly IUnitOfWork _unitOfWork;

        public LargeScreenEventService(IClaimsAccessor claims, InspectionDbContext sqlDBContext, ILargeScreenEventRepository repository, IMapper mapper, IUnitOfWork unitOfWork)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        ///  获取大屏幕事件列表
        /// </summary>
        public async Task<IEnumerable<LargeScreenEventViewModel>> GetConditionAsync(LargeScreenEventSearch searchModel)
        {
            var list = await _repository.GetConditionAsync(searchModel);
            return list;
        }

        /// <summary>
        ///  创建一行
        /// </summary>
        public async Task CreateOneAsync(LargeScreenEventViewModel viewModel)
        {
            var content = _mapper.Map<TLGS_LargeScreenEvent>(viewModel);
            // Keeps the caller's id when given; an empty or null C_ID gets a new GUID, so an event
            // created with an existing id keeps it.
            content.C_ID = string.IsNullOrEmpty(viewModel.C_ID) ? Guid.NewGuid().ToString() : viewModel.C_ID;
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.C_Creator = _claims.ApiUserName;
            content.D_CreateOn = DateTime.Now;
            // Status defaults to "1" only when none is sent; a caller passing "0" creates the
            // event already soft-deleted.
            content.C_Status = string.IsNullOrEmpty(viewModel.C_Status) ? "1" : viewModel.C_Status;

            _repository.Create(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }

        }
        /// <summary>
        ///  批量创建
        /// </summary>
        public async Task CreateListAsync(List<TLGS_LargeScreenEvent> viewModel,string status="1")
        {
            // Works on entities directly and changes the caller's objects in place, so after the
            // call the list holds the assigned ids and audit values.
            bool result = false;
            foreach (var item in viewModel)
            {
                item.C_ID = string.IsNullOrEmpty(item.C_ID) ? Guid.NewGuid().ToString() : item.C_ID;
                item.C_CreateBy = _claims.ApiUserId.ToString();
                item.C_Creator = _claims.ApiUserName;
                item.D_CreateOn = DateTime.Now;
                // The status argument overwrites every item's own status, unlike CreateOneAsync,
                // which keeps a supplied one.
                item.C_Status = status;
            }
            // CreateRangeAsync returns a count; only a result above zero counts as success, and
            // anything else throws.
            result = await _repository.CreateRangeAsync(viewModel.ToList()) > 0;
            if (!result)
            {
                throw new Exception("创建失败");
            }

        }
        /// <summary>
        ///  更新一行
        /// </summary>
        public async Task UpdateAsync(LargeScreenEventViewModel viewModel, string Id)
        {
            var content = await _repository.GetByIdAsync(Id);
            if (content == null)
                throw new Exception("没有此数据");

            _mapper.Map(viewModel, content);
            // The audit values are assigned after mapping, so they override whatever the view
            // model carried; a non-null Linsence stores the fixed identifier instead of the user
            // id.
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
        /// 删除
        /// </summary>
        public async Task DeleteAsync(string id)
        {
            // Soft delete: marks status "0" and records who changed the row and when, then saves
            // it through Update.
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
        ///  获取一行
        /// </summary>
        public async Task<LargeScreenEventViewModel> GetByIdAsync(string id)
        {
            var searchModel = new LargeScreenEventSearch();
            // Paging is disabled so the C_ID filter decides the result; the first match, or null,
            // is returned.
            searchModel.IsPagination = false;
            searchModel.C_ID = id;
            var list = await _repository.GetConditionAsync(searchModel);
            return list?.FirstOrDefault();
        }

        /// <summary>
        /// Both remaining members throw NotSupportedException on every call.
        /// </summary>
        public Task<int> UpdateOneAsync(LargeScreenEventViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
