/*
 * Maintains the link between a user and a post. Creating a link first removes every existing link
 * for that user code and then inserts the new one, so each call replaces the user's assignment
 * rather than adding to it. Deletes remove the row outright, reads pass repository entities
 * through AutoMapper into view models, and failed saves raise an Exception.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TsysUserPostService : ITsysUserPostService
    {
        private readonly ITsysUserPostRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TsysUserPostService(IClaimsAccessor claims,ITsysUserPostRepository repository,
            IMapper mapper)
        {
            _claims=claims;
            _repository=repository;
            _mapper=mapper;
        }
        public async Task CreateOneAsync(TsysUserPostViewModel viewModel)
        {
            // The removal is keyed by G_UserCode of the incoming model. The new row is created
            // only after this await finishes, so the removal cannot catch it.
            await _repository.DeleteByUserAsync(viewModel.G_UserCode);
            var content = _mapper.Map<TSYS_UserPost>(viewModel);
            content.G_ID = Guid.NewGuid();
            content.G_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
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
            if (content == null)
            {
                throw new Exception("没有数据");
            }
            // Physical delete, unlike the status flag that TsysPostService uses for posts.
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<TsysUserPostViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TsysUserPostViewModel>(content);
            return contentDto;
        }

        public async Task<TsysUserPostViewModel> GetUserPostsByUserIdAsync(Guid id)
        {
            var content = await _repository.GetUserPostsByUserIdAsync(id);
            // The repository result is mapped to a single view model, so the caller gets one link
            // per user id rather than a list.
            var contentDto = _mapper.Map<TsysUserPostViewModel>(content);
            return contentDto;
        }

        public Task<int> UpdateOneAsync(TsysUserPostViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
