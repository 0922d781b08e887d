/*
 * Wraps the TasksQz repository with create, read, update and soft-delete operations, filling audit
 * fields from the caller's claims. Every write follows the same order: load or receive the entity,
 * hand it to the repository with Create or Update, then call SaveAsync and throw a plain Exception
 * when it reports false. Reads pass repository results straight back without any mapping.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Service
{
    public class TasksQzServices : ITasksQzServices
    {
        private readonly ITasksQzRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;

        public TasksQzServices(IClaimsAccessor claims,ITasksQzRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }
        public async Task<IEnumerable<TasksQz>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();

            return pagedList;
        }

        /// <summary>
        /// Sets CreateBy from the current API user, CreateTime to local time and IsDeleted to false
        /// on the passed object itself before it reaches the repository, so any values the caller
        /// put in these fields are overwritten.
        /// </summary>
        public async Task CreateOneAsync(TasksQz viewModel)
        {
            viewModel.CreateBy = _claims.ApiUserId;
            viewModel.CreateTime = DateTime.Now;
            viewModel.IsDeleted = false;

            _repository.Create(viewModel);
            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Deletes by setting IsDeleted to true and saving through Update, so the record stays in
        /// the repository; an unknown id throws before anything is written.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("没有此任务");
            }

            content.IsDeleted = true;
            _repository.Update(content);
            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<TasksQz> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);

            return content;
        }

        /// <summary>
        /// AutoMapper copies updateModel onto the loaded entity in place, so the loaded instance,
        /// not updateModel, is what goes to Update; which members are copied depends on the mapping
        /// configuration.
        /// </summary>
        public async Task UpdateAsync(Guid id, TasksQz updateModel)
        {
            var content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("没有此任务");
            }
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public Task<int> UpdateOneAsync(TasksQz viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
