using Zentato.Inspection.Common;
using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.TAIC.Interface
{
    /// <summary>
    /// Extends no base service, so every template, AI box, device binding and migration operation
    /// is declared here. Ids and aibox codes are plain strings. The update methods take the id
    /// apart from the model. Create, update and delete report their outcome as a bool. The page
    /// queries return List values. GetDevAibox and GetAIBoxMigrate return object, so callers get no
    /// compile-time shape and must know what the implementation returns. AddAIBoxMigrate takes its
    /// own AddAIBoxMigrateModel rather than an AiBoxModel.
    /// </summary>
    public interface ITaicAIBoxTemplateService
    {
        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<List<TaicTemplateModel>> GetTemplatePage(TaicTemplateSearchModel searchModel);

        /// <summary>
        /// 获取详情
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<TaicTemplateModel> GetTemplate(string id);

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        Task<bool> CreateOneAsync(TaicTemplateModel viewModel);

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        Task<bool> DeleteAsync(string id);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        Task<bool> UpdateTemplate(string id, TaicTemplateModel templateModel);
        /// <summary>
        /// 获取aibox设备列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<List<AiBoxModel>> GetAiBoxPage(AiBoxSearchModel searchModel);

        /// <summary>
        /// 获取aibox
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<AiBoxModel> GetAiBox(string id);

        /// <summary>
        /// 添加aibox
        /// </summary>
        /// <param name="aiBoxModel"></param>
        /// <returns></returns>
        Task<bool> AddAiBox(AiBoxModel aiBoxModel);
        /// <summary>
        /// 删除Aibox
        /// </summary>
        /// <param name="aiBoxModel"></param>
        /// <returns></returns>
        Task<bool> DelAiBox(string id);

        /// <summary>
        /// 更新aibox
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        Task<bool> UpdateAiBox(string id, AiBoxModel aiBoxModel);

        /// <summary>
        /// 新增AIbox设备绑定
        /// </summary>
        /// <param name="devAiboxModel"></param>
        /// <returns></returns>
        Task<bool> AddDevAIBox(DevAiboxModel devAiboxModel);

        /// <summary>
        /// 获取AIbox设备绑定
        /// </summary>
        /// <param name="aiBoxModel"></param>
        /// <returns></returns>
        Task<object> GetDevAibox(string aiboxCode);
        /// <summary>
        /// 删除AIbox设备绑定
        /// </summary>
        /// <param name="aiBoxModel"></param>
        /// <returns></returns>
        Task<bool> DelDevAibox(string id);
        /// <summary>
        /// 新增AIbox切换
        /// </summary>
        /// <param name="addModel"></param>
        /// <returns></returns>
        Task<bool> AddAIBoxMigrate(AddAIBoxMigrateModel addModel);
        /// <summary>
        /// 获取AIbox切换
        /// </summary>
        /// <param name="aiboxCode"></param>
        /// <returns></returns>
        Task<object> GetAIBoxMigrate(string aiboxCode);
    }
}
