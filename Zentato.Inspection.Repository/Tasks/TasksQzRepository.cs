/*
 * Gives TasksQz rows the operations inherited from RepositoryBase; the interface and class declare
 * nothing further.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITasksQzRepository : IRepositoryBase<TasksQz>
    {
    }

    public class TasksQzRepository : RepositoryBase<TasksQz>, ITasksQzRepository
    {
        public TasksQzRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
