using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 根据Id操作的不常用接口定义
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TId"></typeparam>
    public interface IBaseServiceById<T, TId>
    {
        /// <summary>
        /// 根据Id获取
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<T> GetByIdAsync(TId id);
        /// <summary>
        /// 根据Id判断是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<bool> IsExistAsync(TId id);
        /// <summary>
        /// 根据Id删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task DeleteAsync(TId id);
    }


    /// <summary>
    /// 常用操作的接口定义
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IBaseService<T>
        where T : BaseViewModel
    {
        /// <summary>
        /// 创建一个
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        Task CreateOneAsync(T viewModel);

        /// <summary>
        /// 更新一个
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        Task<int> UpdateOneAsync(T viewModel, params string[] fields);
    }
}
