/*
 * Declares the service for TasksQz entities keyed by Guid, adding a fetch-all to the inherited
 * base operations.
 */
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.Interface
{
    public interface ITasksQzServices : IBaseService<TasksQz>, IBaseServiceById<TasksQz, Guid>
    {
        /// <summary>
        /// 获取巡检所有数据
        /// </summary>
        Task<IEnumerable<TasksQz>> GetAllAsync();

    }
}
