/*
 * Manages rows that link a content group code to a content code, on top of a repository that holds
 * changes until SaveAsync commits them and reports success as a bool. Batch creation clears the
 * stored rows of each named group before queuing the new links, then saves once. Single creation
 * and deletion each save straight away. Every write path turns a false save result into a thrown
 * Exception, so callers see failure only through exceptions, never through a return value.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Dto;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TispContentGroupItemService : ITispContentGroupItemService
    {
        private readonly ITispContentGroupItemRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TispContentGroupItemService(IClaimsAccessor claims, ITispContentGroupItemRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// 创建点位分组详情
        /// </summary>
        /// <param name="items">点位分组集合</param>
        /// <returns></returns>
        public async Task CreateContentGroupItemsAsync(IEnumerable<TispContentGroupItemCreateViewModel> items)
        {
            // The delete for an item's group code is awaited before that item's link is queued,
            // and Create only queues the row, so the single SaveAsync after the loop commits all
            // the queued links together.
            foreach (var item in items)
            {
                await _repository.DeleteByGroupIdAsync(item.G_ContentGroupCode);
                _repository.Create(new TISP_ContentGroupItem()
                {
                    G_ContentGroupCode = item.G_ContentGroupCode,
                    G_ContentCode = item.G_ContentCode
                });
            }

            // A false result becomes an exception, so the method returns normally only when the
            // save reports success.
            bool result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("创建失败");
            }

        }

        /// <summary>
        /// 获取点位分组详情
        /// </summary>
        /// <param name="groupId">分组ID</param>
        /// <returns></returns>
        public async Task<IEnumerable<TispContentGroupItemViewModel>> GetContentGroupItemByGroupIdAsync(Guid groupId)
        {
            return await _repository.GetContentGroupItemByGroupIdAsync(groupId);
        }

        /// <summary>
        /// 根据分组ID和点位ID查询点位分组集合
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TISP_ContentGroupItem>> GetContentGroupItemByIdAsync(Guid groupId, Guid contentId)
        {
            var content = await _repository.GetByConditionAsync(g => g.G_ContentGroupCode == groupId && g.G_ContentCode == contentId);
            // A sequence holding exactly one null element is replaced by null, but an empty
            // sequence is returned unchanged. For example, zero matches give an empty sequence,
            // one null match gives null, and two matches come back as they are. Count and First
            // each enumerate the sequence.
            if (content.Count() == 1 && content.First() == null)
                content = null;

            return content;
        }

        /// <summary>
        /// 创建一个点位分组详情
        /// </summary>
        /// <param name="viewModel">点位分组详情</param>
        /// <returns></returns>
        public async Task CreateOneAsync(TispContentGroupItemViewModel viewModel)
        {

            // No key or audit fields are set here, unlike in the group and content services, so
            // every value of the new row comes from the mapping.
            TISP_ContentGroupItem content = _mapper.Map<TISP_ContentGroupItem>(viewModel);

            _repository.Create(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 删除点位分组详情
        /// </summary>
        /// <param name="id">点位分组详情ID</param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            // The row is loaded first so that an unknown ID raises an exception instead of
            // reaching Delete. This is a physical delete, not the status flag used by the group
            // and content services.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检内容分组详情");
            }

            _repository.Delete(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<IEnumerable<TispContentGroupItemViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            return _mapper.Map<IEnumerable<TispContentGroupItemViewModel>>(pagedList).ToList();
        }

        public async Task<TispContentGroupItemViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            // An unknown ID yields a null entity, and AutoMapper maps a null source to null by
            // default, so callers can receive null.
            return _mapper.Map<TispContentGroupItemViewModel>(content);
        }

        public Task<int> UpdateOneAsync(TispContentGroupItemViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
