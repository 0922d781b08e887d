using System.Collections.Generic;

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
