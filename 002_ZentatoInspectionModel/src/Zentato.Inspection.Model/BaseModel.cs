/*
 * Paging and option helpers: search models carry paging defaults (on, page 1, size 10), PagesModel
 * copies them and the total onto a returned page, and view models inherit a parser that turns a
 * bracketed slash list into options.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentato.Inspection.Model
{
    public class BaseModel
    {
    }

    public class BaseSearchModel
    {
        public bool IsPagination { get; set; } = true;

        public int PageIndex { get; set; } = 1;

        public int PageSize { get; set; } = 10;

        public int TotalCount { get; set; } = 0;
    }

    public class BaseViewModel
    {
        /// <summary>
        /// 设备检查项目值对象转换。
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public List<Option> GetInspectionContentoptions(string content)
        {
            // Returns null unless the text holds both "0/0.1/" and a full-width '（'. Otherwise the
            // part after the first '（' loses its trailing '）' and is split on '/', and each piece
            // becomes both name and value. Example: "A（0/0.1/0.2）" gives 0, 0.1 and 0.2.
            if (content != null && content.Contains("0/0.1/") && content.Contains("（"))
            {
                var option = content.Split('（')[1].TrimStart('（').TrimEnd('）').Split('/').ToList();

                return option
                    .Select(c =>
                    {
                        var ret = new Option();
                        ret.name = c; ret.value = c;
                        return ret;
                    }).ToList();
            }
            else
            {
                return null;
            }
        }
    }

    public class Option
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// 分页数据对象。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PagesModel<T>
    {
        /// <summary>
        /// 是否分页。
        /// </summary>
        public bool IsPagination { get; set; } = true;

        public int PageIndex { get; set; } = 1;

        /// <summary>
        /// 每页显示数；
        /// </summary>
        public int PageSize { get; set; } = 10;

        /// <summary>
        /// 总个数；
        /// </summary>
        public int RecordCount { get; set; } = 0;

        public PagesModel(IEnumerable<T> items, BaseSearchModel searchModel)
        {
            IsPagination = searchModel.IsPagination;
            this.PageIndex = searchModel.PageIndex;
            this.PageSize = searchModel.PageSize;
            // TotalCount must be filled by the query before this runs, or RecordCount stays 0.
            // Items is stored as given and is not sliced to the page.
            this.RecordCount = searchModel.TotalCount;

            this.Items = items;
        }

        public IEnumerable<T> Items { get; set; }
    }
}
