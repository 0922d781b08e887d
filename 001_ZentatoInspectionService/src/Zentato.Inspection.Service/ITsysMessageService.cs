using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Common.Helper;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Keyed by string. The status update takes the new status as a plain int.
    /// </summary>
    public interface ITsysMessageService : IBaseService<TsysMessageViewModel>,
    IBaseServiceById<TsysMessageViewModel, string>
    {
        /// <summary>
        /// 获取TsysMessage所有数据
        /// </summary>
        Task<IEnumerable<TsysMessageViewModel>> GetAllAsync();


        /// <summary>
        /// 通过条件获取TsysMessage
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysMessageViewModel>> GetByConditionAsync(Expression<Func<TsysMessageViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TsysMessage
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(string id, TsysMessageUpdateModel updateModel);

        /// <summary>
        /// 根据MessageId修改TsysMessageStatus
        /// </summary>
        /// <param name="id"></param>
        /// <param name="msgStatus"></param>
        Task UpdateMsgStatusAsync(string id, int msgStatus);

        /// <summary>
        /// 通过条件获取TsysMessage
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysMessageViewModel>> GetConditionAsync(TsysMessageSearchModel searchModel);
        /// <summary>
        /// 通过条件获取TsysMessage
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysMessageModel>> GetConditionScreenAsync(TsysMessageSearchModel searchModel);
        /// <summary>
        /// Builds a message from an AlmRecordOutput and reports the outcome as a bool instead of
        /// throwing through the task.
        /// </summary>
        Task<bool> AddMessage(AlmRecordOutput almRecord);

    }
}
