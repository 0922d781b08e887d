using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡更点
    /// </summary>
    public interface ITispSpotService : IBaseService<TispSpotViewModel>, IBaseServiceById<TispSpotViewModel, Guid>
    {
        /// <summary>
        /// 获取维保说明
        /// </summary>
        /// <param name="qRCode"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TispSpotViewModel> GetSpotProductByQRCodeTAsync(string qRCode, string storeCode);
        /// <summary>
        /// 获取所有巡更点
        /// </summary>
        Task<IEnumerable<TispSpotViewModel>> GetAllAsync();

        /// <summary>
        /// 根据条件查询巡更点
        /// </summary>
        Task<IEnumerable<TispSpotViewModel>> GetByConditionAsync(Expression<Func<TispSpotViewModel, bool>> expression);

        /// <summary>
        /// 修改巡更点
        /// </summary>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispSpotUpdateViewModel updateModel);

        /// <summary>
        /// 批量创建巡更点（支持新增和编辑）
        /// </summary>
        /// <returns></returns>
        Task CreateOneAsync(TispSpotCreateViewModel viewModel);

        /// <summary>
        /// 创建维保点
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        Task CreateOneByDevAsync(TispSpotByDevCreateViewModel viewModel);

        /// <summary>
        /// 根据二维码获取巡更点信息
        /// </summary>
        /// <param name="qRCode"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TispSpotViewModel> GetSpotByQRCodeAsync(string qRCode, string storeCode);

        /// <summary>
        /// 配置巡更点
        /// </summary>
        /// <returns></returns>

        Task UpdateConfigureSpotAsync(Guid id, TispSpotConfigureUpdateViewModel updateModel);

        /// <summary>
        /// 获取账户关联的驻点
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotViewModel>> GetSpotsConditionAsync(TispSpotSearchModel searchModel);
        /// <summary>
        /// 获取账户关联的驻点【 不查询微型消防站】
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotViewModel>> GetSpotsConditionNoDevSpotRepeatAsync(TispSpotSearchModel searchModel);
        /// <summary>
        /// 获取维修点门店配置并关联的巡更点
        /// </summary>
        /// <param name="qRCode"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TispSpotDevStoreViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode);
    }
}
