/*
 * Manages the content attached to inspection spots, mapping view models to TISP_SpotContent
 * entities and saving them through the spot-content repository. Unlike the region and route
 * services, it deletes rows outright, keeps no status flag, and sets audit fields only on create.
 * Every write ends with SaveAsync, and a false result is thrown as an exception. Reads by id and
 * by spot return TispContentViewModel items rather than spot-content view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using AutoMapper;
using Zentato.Inspection.Model.Enmus;
using LinqKit;
using Zentato.Inspection.Common.Extentions;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Service
{
    public class TispSpotContentService:ITispSpotContentService
    {
        private readonly ITispSpotContentRepository _repository;
        private readonly ITispContentRepository _tispContentRepository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;

        public TispSpotContentService(IClaimsAccessor claims,ITispSpotContentRepository repository, ITispContentRepository tispContentRepository, IMapper mapper)
        {
            _repository = repository;
            _tispContentRepository = tispContentRepository;
            _mapper = mapper;
            _claims = claims;
        }

        public async Task CreateOneAsync(TispSpotContentViewModel viewModel)
        {
            var content = _mapper.Map<TISP_SpotContent>(viewModel);
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // Create only stages the entity; the SaveAsync result decides whether the call throws.
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content==null)
            {
                throw new Exception("没有此巡检点内容");
            }
            // This is a hard delete: the row is removed rather than flagged, so a deleted spot
            // content cannot be read back afterwards.
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<IEnumerable<TispSpotContentViewModel>> GetAllAsync()
        {
            IEnumerable<TISP_SpotContent> pagedList = await _repository.GetAllAsync();
            // No status filtering is applied, so every spot-content row the repository returns is
            // mapped.
            IEnumerable<TispSpotContentViewModel> contentDtoList = _mapper.Map<IEnumerable<TispSpotContentViewModel>>(pagedList);
            return contentDtoList.ToList();
        }

        public Task<IEnumerable<TispSpotContentViewModel>> GetByConditionAsync(Expression<Func<TispSpotContentViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Despite its name, this method runs synchronously and returns a fully built list. It
        /// passes the spot id to the repository's GetBySpotCodeAsync and maps the TISP_Content rows
        /// it gets back.
        /// </summary>
        public IEnumerable<TispContentViewModel> GetBySpotIdAsync(Guid id)
        {
            IEnumerable<TISP_Content> contentList= _repository.GetBySpotCodeAsync(id);
            IEnumerable<TispContentViewModel> dtoList=_mapper.Map<IEnumerable<TispContentViewModel>>(contentList);
            return dtoList.ToList();
        }

        /// <summary>
        /// This public overload maps the spot-content entity into TispContentViewModel. Callers
        /// holding the class type reach this method, while calls made through IBaseServiceById
        /// reach the explicit implementation below and get an exception.
        /// </summary>
        public async Task<TispContentViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TispContentViewModel>(content);
            return contentDto;
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public async Task UpdateAsync(Guid id, TispSpotContentUpdateViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检点内容");
            }
            // The update maps the update model onto the loaded entity without setting any
            // last-updated audit fields.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public Task<int> UpdateOneAsync(TispSpotContentViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This explicit interface member throws NotSupportedException, so the interface-typed
        /// GetByIdAsync for spot-content view models cannot be used.
        /// </summary>
        Task<TispSpotContentViewModel> IBaseServiceById<TispSpotContentViewModel, Guid>.GetByIdAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
