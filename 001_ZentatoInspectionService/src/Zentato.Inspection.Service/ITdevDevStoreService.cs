using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 接口：设备站房信息
    /// </summary>    
    public interface ITdevDevStoreService : IBaseService<TdevDevStoreViewModel>, IBaseServiceById<TdevDevStoreViewModel, string>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TdevDevStoreViewModel>> GetAllAsync();
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TdevDevStoreViewModel>> GetByConditionAsync(Expression<Func<TdevDevStoreViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TdevDevStoreUpdateModel updateModel);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TdevDevStoreViewModel>> GetConditionAsync(TdevDevStoreSearchModel searchModel);
        /// <summary>
        /// 根据条件统计站房数量
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<DevStoreStatusGroup>> GetDevStoreStatusCount(TdevDevStoreSearchModel searchModel);
        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <param name="code">ID</param>
        /// <returns></returns>
        Task DeleteByConditionAsync(string code);
        /// <summary>
        /// 根据二维码获取站房信息
        /// </summary>
        /// <param name="qRCode"></param>
        /// <returns></returns>
        Task<TdevDevStoreDetailViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode);
        /// <summary>
        /// 根据站房ID和角色名称获取用户
        /// </summary>
        /// <param name="devStoreId"></param>
        /// <param name="roleName"></param>
        /// <returns></returns>
        Task<TsysUserViewModel> GetUserByDevStoreIdAndRoleNameAsync(string devStoreId, string roleName);
        /// <summary>
        /// 二维码扫描
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        Task DevOperateByQRCodeAsync(DevOperateCreateModel mode);
        /// <summary>
        /// 获取站房二维码
        /// </summary>
        /// <param name="devStore"></param>
        /// <returns></returns>
        Task<string> GetDevStoreQRCodeAsync(string devStore);
        /// <summary>
        /// 保存站房运行点配置
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateDevStoreRunSpotConfigAsync(string code, TdevDevStoreRunSpotConfigViewModel updateModel);

        /// <summary>
        /// Updates the user configuration of the store with the given code. It takes a
        /// TdevDevStoreUserConfigViewModel, not TdevDevStoreUpdateModel, so calling UpdateAsync
        /// does not cover this configuration, and the run-spot configuration has its own call as
        /// well. Like the other members here, code is a string, which matches this interface's
        /// string by-id key.
        /// </summary>
        Task UpdateDevStoreUserConfigAsync(string code, TdevDevStoreUserConfigViewModel updateModel);

        /// <summary>
        /// Takes only the id of an existing store and completes with no value, so the caller does
        /// not get the key of the new copy. Look the copy up afterwards if it is needed.
        /// </summary>
        Task CopyCreateOneAsync(string oldId);
    }
}
