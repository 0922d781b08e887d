/*
 * Holds one page of items as a List, along with page metadata. Both factories count the whole
 * source first, then skip to the 1-based page and take up to pageSize items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Model.Common
{
    public class PagedList<T> : List<T>
    {
        public int CurrentPage { get; private set; }
        public int TotalPages { get; private set; }
        public int PageSize { get; private set; }
        public int TotalCount { get; private set; }
        public bool HasPrevious => this.CurrentPage > 1;
        public bool HasNext => this.CurrentPage < this.TotalPages;


        public async static Task<PagedList<T>> CreateAsync(IQueryable<T> source, int pageNumber, int pageSize)
        {
            var count = source.Count();
            // pageNumber is 1-based. For example, page 3 with size 10 skips 20 items and takes
            // items 21 to 30, or fewer on the last page.
            var items = source.Skip((pageNumber -1) * pageSize).Take(pageSize).ToList();
            var pageList = new PagedList<T>(items, count, pageNumber, pageSize);
            // Count and ToList have already run synchronously, so the returned task is already
            // complete.
            return await Task.FromResult(pageList);
        }

        public static PagedList<T> Create(List<T> source, int pageNumber, int pageSize)
        {
            var count = source.Count();
            var items = source.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
            var pageList = new PagedList<T>(items, count, pageNumber, pageSize);
            return pageList;
        }

        public PagedList(List<T> items, int totalCount, int pageNumber, int pageSize)
        {
            this.TotalCount = totalCount;
            this.CurrentPage = pageNumber;
            this.PageSize = pageSize;
            // Rounds up so a partial last page counts. For example, 25 items at 10 per page gives
            // 3 pages, and 0 items gives 0 pages, which makes HasNext false.
            this.TotalPages = (int)Math.Ceiling(totalCount / (double)PageSize);
            this.AddRange(items);
        }
    }
}
