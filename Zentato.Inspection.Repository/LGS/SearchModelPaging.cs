/*
 * Provides a paging helper for the LGS list queries that runs a count query and then a page query
 * on the same source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;

namespace Zentato.Inspection.Repository.LGS
{
    /// <summary>
    /// 按查询模型分页：记下总数，需要分页时取该页
    /// </summary>
    internal static class SearchModelPaging
    {
        public static async Task<IEnumerable<T>> ToSearchPageAsync<T>(this IQueryable<T> query, BaseSearchModel searchModel)
        {
            // Counted before Page so that TotalCount reflects all matches; callers sort beforehand
            // because Page is applied to query as given.
            searchModel.TotalCount = await query.CountAsync();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.ToListAsync();
        }
    }
}
