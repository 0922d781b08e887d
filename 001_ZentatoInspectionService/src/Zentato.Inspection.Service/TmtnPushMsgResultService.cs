/*
 * Creates, soft-deletes, reads and updates push-message result records through a repository, with
 * AutoMapper converting between view or update models and the stored entity. Each write stamps the
 * API user from the claims accessor and the local time, then calls SaveAsync and throws when it
 * reports failure. Creation sets C_Status to "1", deletion sets it to "0", and GetAllAsync returns
 * only "1" rows. The conditional query merges rows that share the same content into one row. A
 * successful update can also pass a new status on to the system-message repository.
 */
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using AutoMapper;
using Zentato.Inspection.Repository;
using System.Threading.Tasks;
using System.Collections.Generic;
using LinqKit;
using System.Linq;
using Zentato.Inspection.Service.Interface;
using System.Net.Http;


namespace Zentato.Inspection.Service
{
    public class TmtnPushMsgResultService : ITmtnPushMsgResultService
    {
        /// <summary>
        /// Every dependency arrives through the constructor, and the service keeps no other state
        /// between calls.
        /// </summary>
        private readonly ITmtnPushMsgResultRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ITmtnPushMsgToRepository _tmtnPushMsgToRepository;
        private readonly ITsysMessageRepository _tsysMessageRepository;
        public TmtnPushMsgResultService(
            IClaimsAccessor claims,
            ITmtnPushMsgResultRepository repository,
            IHttpClientFactory httpClientFactory,
            ITmtnPushMsgToRepository tmtnPushMsgToRepository,
            IMapper mapper,
            ITsysMessageRepository tsysMessageRepository)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _httpClientFactory = httpClientFactory;
            _tmtnPushMsgToRepository = tmtnPushMsgToRepository;
            _tsysMessageRepository = tsysMessageRepository;
        }


        /// <summary>
        /// 创建一个推送消息返回结果
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TmtnPushMsgResultViewModel viewModel)
        {
            TMTN_PushMsgResult content = _mapper.Map<TMTN_PushMsgResult>(viewModel);
            // Each new row gets a fresh GUID string as its key, so nothing the mapper copied from
            // the view model into C_ID is kept.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // "1" marks a live row: GetAllAsync keeps only rows with this value, and both
            // DeleteAsync overloads replace it with "0".
            content.C_Status = "1";
            _repository.Create(content);

            // Create only stages the entity, and nothing is written until SaveAsync runs, which
            // reports success as a bool instead of throwing.
            var result = await _repository.SaveAsync();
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
            // The Guid is turned into its string form because the repository keys rows by string.
            TMTN_PushMsgResult content = await _repository.GetByIdAsync(id.ToString());
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // A soft delete: the row stays in storage with status "0", and its update stamps
            // record who removed it and when. It does not check the current status, so deleting an
            // already deleted row just stamps it again.
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task DeleteAsync(string code)
        {
            // This overload matches C_ID by a filter rather than by key lookup, and it takes the
            // first match.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnPushMsgResultViewModel>> GetAllAsync()
        {

            var pagedList = await _repository.GetAllAsync();
            // Every row is loaded first and inactive ones are dropped afterwards. For example,
            // three rows with statuses "1", "0", "1" produce two view models.
            IEnumerable<TmtnPushMsgResultViewModel> contentDtoList = _mapper.Map<IEnumerable<TmtnPushMsgResultViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();

        }

        /// <summary>
        /// 条件查询数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnPushMsgResultViewModel>> GetConditionAsync(TmtnPushMsgResultSearchModel searchModel)
        {
            var list = await _repository.GetConditionAsync(searchModel);
            // A non-empty result whose first element is null is treated as no data, and an empty
            // list comes back before TotalCount is set.
            if (list.Count() > 0 && list.FirstOrDefault() == null)
            {
                return new List<TmtnPushMsgResultViewModel>();
            }
            // Rows are grouped by C_Content, and each group becomes one row copied from its member
            // with the greatest C_Status as a string. For example, a group holding a "0" row and a
            // "1" row yields the "1" row. Because OrderByDescending is stable, equal statuses keep
            // the repository's order and the earlier row wins.
            IEnumerable<TMTN_PushMsgResultModel> q =
            from b in list
            group b by b.C_Content into g
            select new TMTN_PushMsgResultModel()
            {
                C_ID = g.OrderByDescending(t => t.C_Status).First().C_ID,
                C_PushMsgToCode = g.OrderByDescending(t => t.C_Status).First().C_PushMsgToCode,
                C_Content = g.OrderByDescending(t => t.C_Status).First().C_Content,
                C_URL = g.OrderByDescending(t => t.C_Status).First().C_URL,
                C_DevStoreCode = g.OrderByDescending(t => t.C_Status).First().C_DevStoreCode,
                C_MsgTypeCode = g.OrderByDescending(t => t.C_Status).First().C_MsgTypeCode,
                C_MsgTypeName = g.OrderByDescending(t => t.C_Status).First().C_MsgTypeName,
                C_Subject = g.OrderByDescending(t => t.C_Status).First().C_Subject,
                D_CreateOn = g.OrderByDescending(t => t.C_Status).First().D_CreateOn,
                C_CreateBy = g.OrderByDescending(t => t.C_Status).First().C_CreateBy,
                C_Status = g.OrderByDescending(t => t.C_Status).First().C_Status,
                C_LastUpdatedBy = g.OrderByDescending(t => t.C_Status).First().C_LastUpdatedBy,
                D_LastUpdatedOn = g.OrderByDescending(t => t.C_Status).First().D_LastUpdatedOn, 
                IsVideo = g.OrderByDescending(t => t.C_Status).First().IsVideo,
                I_GenerationType = g.OrderByDescending(t => t.C_Status).First().I_GenerationType,
                I_MsgStatus = g.OrderByDescending(t => t.C_Status).First().I_MsgStatus
            };
            var viewList = q.ToList();
            // TotalCount is the number of merged groups before paging, so callers see the full
            // count even when only one page is returned.
            searchModel.TotalCount = viewList.Count();
            IEnumerable<TmtnPushMsgResultViewModel> dtoList =
                _mapper.Map<IEnumerable<TMTN_PushMsgResultModel>, IEnumerable<TmtnPushMsgResultViewModel>>(
                    viewList);

            // Pages are 1-based. With PageIndex 2 and PageSize 10, groups 11 to 20 are returned.
            // When pagination is off, every merged row is returned.
            dtoList = searchModel.IsPagination ? (dtoList
                .Skip((searchModel.PageIndex - 1) * searchModel.PageSize)
                .Take(searchModel.PageSize)).ToList() : dtoList;

            return dtoList;
        }

        /// <summary>
        /// 根据主键获取消息的结果
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TmtnPushMsgResultViewModel> GetByIdAsync(string id)
        {
            // There is no null check here: whatever the mapper produces for a missing row is
            // returned as is.
            TMTN_PushMsgResult content = await _repository.GetByIdAsync(id);
            TmtnPushMsgResultViewModel contentDto = _mapper.Map<TmtnPushMsgResultViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// 更新推送接收消息
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(string code, TmtnPushMsgResultUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TMTN_PushMsgResult content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // The audit stamps are set before the mapping, so the update model's fields are then
            // copied onto the loaded entity in place.
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _mapper.Map(updateModel, content, typeof(TmtnPushMsgResultUpdateModel), typeof(TMTN_PushMsgResult));
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            // The message status is forwarded only after the save succeeds and only when
            // C_MsgStatus is supplied. If that second call throws, the saved result row stays
            // saved.
            if (result)
            {
                if(updateModel.C_MsgStatus!=null)
                await _tsysMessageRepository.UpdateMsgStatus(updateModel.C_MessageCode,updateModel.C_MsgStatus);
            }
            // A failed save skips the status forwarding above and ends here with an exception.
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// 获取报警数
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<DevAlarmCount> GetPushMsgResultContentAsync(TmtnPushMsgResultSearchModel searchModel)
        {
            var data = await _repository.GetPushMsgResultContentAsync(searchModel);
            return data;
        }

        /// <summary>
        /// 批量修改状态
        /// </summary>
        /// <param name="msgCode"></param>
        /// <param name="Status"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task UpdateStatusAsync(string msgCode, string Status,string userId)
        {
            // The batch status change is left to the repository, which reports success as a bool.
            // A false result becomes an exception, like the other write methods.
            var result=  await _repository.UpdateStatus(msgCode,Status,userId);
            if(!result)
            {
                throw new Exception("更新失败");
            }
        }

        public Task<int> UpdateOneAsync(TmtnPushMsgResultViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TmtnPushMsgResultViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TmtnPushMsgResultViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
