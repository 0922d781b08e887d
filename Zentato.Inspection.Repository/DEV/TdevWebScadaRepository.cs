/*
 * Exposes the generic repository operations for TDEV_WebScada entities behind an injectable
 * interface, with no queries of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevWebScadaRepository : IRepositoryBase<TDEV_WebScada>
    {
    }

    public class TdevWebScadaRepository : RepositoryBase<TDEV_WebScada>, ITdevWebScadaRepository
    {
        public TdevWebScadaRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
