/*
 * Wraps the shared InspectionDbContext so services can group writes under one optional database
 * transaction. Each Register method adds, updates or removes entities and saves at once, returning
 * true when at least one row was written. These saves join a transaction only if BeginTransaction
 * was called first. CommitAsync saves again, then commits and disposes the open transaction;
 * Rollback undoes it and clears the change tracker.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.Storage;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Repository.Interface
{
    /// <summary>
    /// 工作单元：在一个事务中登记并保存多张表的变更
    /// </summary>
    public interface IUnitOfWork
    {
        void BeginTransaction();
        Task<bool> RegisterNew<T>(T entity) where T : class;
        Task<bool> RegisterRangeNew<T>(IEnumerable<T> entities) where T : class;
        Task<bool> RegisterDirty<T>(T entity) where T : class;
        Task<bool> RegisterDeleted<T>(T entity) where T : class;
        Task CommitAsync();
        void Rollback();
    }
}

namespace Zentato.Inspection.Repository.UnitWork
{
    /// <summary>
    /// 与仓储共用同一个（请求范围的）InspectionDbContext
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        private readonly InspectionDbContext _dbContext;
        private IDbContextTransaction _transaction;

        public UnitOfWork(InspectionDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public void BeginTransaction()
        {
            // The ??= makes a second call reuse the open transaction instead of starting another
            // one.
            _transaction ??= _dbContext.Database.BeginTransaction();
        }

        public async Task<bool> RegisterNew<T>(T entity) where T : class
        {
            _dbContext.Add(entity);
            // SaveChangesAsync returns the number of rows written, so a save that writes nothing
            // yields false.
            return await _dbContext.SaveChangesAsync() > 0;
        }

        public async Task<bool> RegisterRangeNew<T>(IEnumerable<T> entities) where T : class
        {
            _dbContext.AddRange(entities);
            return await _dbContext.SaveChangesAsync() > 0;
        }

        public async Task<bool> RegisterDirty<T>(T entity) where T : class
        {
            _dbContext.Update(entity);
            return await _dbContext.SaveChangesAsync() > 0;
        }

        public async Task<bool> RegisterDeleted<T>(T entity) where T : class
        {
            _dbContext.Remove(entity);
            return await _dbContext.SaveChangesAsync() > 0;
        }

        public async Task CommitAsync()
        {
            // Anything still tracked is saved before the commit, so changes attached without a
            // Register call still land inside the transaction.
            await _dbContext.SaveChangesAsync();
            if (_transaction != null)
            {
                await _transaction.CommitAsync();
                await _transaction.DisposeAsync();
                // Clearing the field lets a later BeginTransaction start a fresh transaction.
                _transaction = null;
            }
        }

        /// <summary>
        /// 回滚事务并丢弃未保存的变更；可重复调用
        /// </summary>
        public void Rollback()
        {
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }
            // Runs even when no transaction is open; in that case earlier Register calls have
            // already been saved and are not undone, and only the tracked entities are detached.
            _dbContext.ChangeTracker.Clear();
        }
    }
}
