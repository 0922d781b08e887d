/*
 * Gives every repository the same data access over one InspectionDbContext, reaching its set
 * through GetDbSet. Some add, update and delete methods only register the change and leave the
 * write to SaveAsync; others save at once and return the row count. GetByIdAsync converts the id
 * to the key's type before calling Find. GetPageAsync filters, counts, sorts by a text list of
 * property names and pages, all in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 仓储基础操作。Create/Update/Delete 只登记变更，由 SaveAsync 统一提交；
    /// CreateRangeAsync、RemoveAsync、RemoveRangeAsync 立即提交并返回影响行数。
    /// </summary>
    public interface IRepositoryBase<T> where T : class
    {
        InspectionDbContext DbContext { get; }
        void Create(T entity);
        Task CreateOneAsync(T entity);
        Task<int> CreateRangeAsync(IEnumerable<T> entities);
        void Update(T entity);
        void Delete(T entity);
        Task<int> RemoveAsync(T entity);
        Task<int> RemoveRangeAsync(IEnumerable<T> entities);
        Task<T> GetByIdAsync(object id);
        Task<IEnumerable<T>> GetByConditionAsync(Expression<Func<T, bool>> predicate);
        Task<IEnumerable<T>> GetAllAsync();
        IQueryable<T> GetAll();
        /// <param name="sort">逗号分隔的属性名，前缀 "-" 表示降序，如 "C_Name,-D_CreateOn"</param>
        Task<PageData<T>> GetPageAsync(Expression<Func<T, bool>> predicate, string sort, bool isPagination, int pageIndex, int pageSize, bool isNoTracking = false);
        Task<bool> SaveAsync();
    }

    public class RepositoryBase<T> : IRepositoryBase<T> where T : class
    {
        public RepositoryBase(InspectionDbContext dbContext)
        {
            DbContext = dbContext;
        }

        public InspectionDbContext DbContext { get; }

        protected DbSet<T> Table => DbContext.GetDbSet<T>();

        public void Create(T entity) => Table.Add(entity);

        /// <summary>
        /// Only registers the entity; as with Create, nothing is written until a save.
        /// </summary>
        public async Task CreateOneAsync(T entity) => await Table.AddAsync(entity);

        public async Task<int> CreateRangeAsync(IEnumerable<T> entities)
        {
            await Table.AddRangeAsync(entities);
            // SaveChangesAsync writes every pending change on the shared context, including
            // changes registered earlier through Create, Update or Delete, and returns the total
            // row count.
            return await DbContext.SaveChangesAsync();
        }

        public void Update(T entity) => Table.Update(entity);

        public void Delete(T entity) => Table.Remove(entity);

        public async Task<int> RemoveAsync(T entity)
        {
            Table.Remove(entity);
            return await DbContext.SaveChangesAsync();
        }

        public async Task<int> RemoveRangeAsync(IEnumerable<T> entities)
        {
            Table.RemoveRange(entities);
            return await DbContext.SaveChangesAsync();
        }

        /// <summary>
        /// 按主键查找；Guid 与字符串主键互相转换后再查
        /// </summary>
        public async Task<T> GetByIdAsync(object id)
        {
            // Reads the CLR type of the first key column to learn which form of id Find expects.
            var keyType = DbContext.Model.FindEntityType(typeof(T)).FindPrimaryKey().Properties[0].ClrType;
            if (keyType == typeof(string) && id is not string)
            {
                // Non-string ids become text: a Guid turns into its 36-character hyphenated
                // lower-case form and an int 5 into "5"; null stays null.
                id = id?.ToString();
            }
            else if (keyType == typeof(Guid) && id is string text)
            {
                // A string that does not parse as a Guid cannot match, so null is returned without
                // a query.
                if (!Guid.TryParse(text, out var guid)) return null;
                id = guid;
            }
            return await Table.FindAsync(id);
        }

        public async Task<IEnumerable<T>> GetByConditionAsync(Expression<Func<T, bool>> predicate)
            => await Table.Where(predicate).ToListAsync();

        public async Task<IEnumerable<T>> GetAllAsync() => await Table.ToListAsync();

        public IQueryable<T> GetAll() => Table;

        public async Task<PageData<T>> GetPageAsync(Expression<Func<T, bool>> predicate, string sort, bool isPagination, int pageIndex, int pageSize, bool isNoTracking = false)
        {
            IQueryable<T> query = isNoTracking ? Table.AsNoTracking() : Table;
            query = query.Where(predicate);
            // The total counts all filtered rows before sorting and paging, so Totals stays the
            // full match count, at the cost of a second round trip.
            var page = new PageData<T> { Totals = await query.CountAsync() };
            page.Rows = await OrderBy(query, sort).Page(isPagination, pageIndex, pageSize).ToListAsync();
            return page;
        }

        public async Task<bool> SaveAsync() => await DbContext.SaveChangesAsync() > 0;

        private static IQueryable<T> OrderBy(IQueryable<T> query, string sort)
        {
            var first = true;
            // Fields are split on commas and trimmed, and empty parts are dropped: "C_Name,
            // -D_CreateOn" sorts by C_Name ascending, then D_CreateOn descending.
            foreach (var field in (sort ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var descending = field.StartsWith("-");
                // Unknown names, a bare "-" and names in the wrong case are skipped. Since first
                // is cleared only after a sort is applied, the first valid field still starts the
                // ordering.
                if (typeof(T).GetProperty(descending ? field.Substring(1) : field) == null) continue; // 实体没有的字段不参与排序
                var parameter = Expression.Parameter(typeof(T), "x");
                var property = Expression.Property(parameter, descending ? field.Substring(1) : field);
                // Only the first applied field may use OrderBy; a later OrderBy would replace the
                // earlier keys instead of adding to them.
                var method = (first ? (descending ? "OrderByDescending" : "OrderBy") : (descending ? "ThenByDescending" : "ThenBy"));
                // Builds Queryable.OrderBy<T, TKey>(query, x => x.Field) with TKey set to the
                // property type, so any property type works. Quote keeps the lambda as an
                // expression tree that the provider can translate.
                query = query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method, new[] { typeof(T), property.Type },
                    query.Expression, Expression.Quote(Expression.Lambda(property, parameter))));
                first = false;
            }
            // With a null or empty sort, the query comes back unordered.
            return query;
        }
    }
}
