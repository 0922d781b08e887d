/*
 * Holds one page of rows with the total match count; Page trims a query to a single 1-based page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 分页结果
    /// </summary>
    public class PageData<T>
    {
        /// <summary>
        /// 符合条件的总条数
        /// </summary>
        public int Totals { get; set; }

        /// <summary>
        /// 当前页数据
        /// </summary>
        public List<T> Rows { get; set; } = new List<T>();
    }
}

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// A pageIndex below 1 counts as 1: page 3 of size 20 skips 40 rows and takes 20, and page 0
    /// skips nothing. Order the query first, since paging an unordered query gives no fixed row
    /// set.
    /// </summary>
    public static class QueryablePaging
    {
        /// <summary>
        /// 需要分页时只取第 pageIndex 页（从 1 开始）
        /// </summary>
        public static IQueryable<T> Page<T>(this IQueryable<T> query, bool isPagination, int pageIndex, int pageSize)
            => isPagination ? query.Skip((Math.Max(pageIndex, 1) - 1) * pageSize).Take(pageSize) : query;
    }
}
