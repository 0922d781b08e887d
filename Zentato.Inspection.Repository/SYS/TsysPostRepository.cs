/*
 * Repository for TSYS_Post, with only the members inherited from RepositoryBase and a constructor
 * that passes the context to the base.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsysPostRepository : IRepositoryBase<TSYS_Post>
    {
    }

    public class TsysPostRepository : RepositoryBase<TSYS_Post>, ITsysPostRepository
    {
        public TsysPostRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
