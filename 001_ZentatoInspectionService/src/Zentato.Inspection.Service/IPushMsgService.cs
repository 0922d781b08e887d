using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 业务逻辑消息推送
    /// </summary>
    public interface IPushMsgService
    {
        /// <summary>
        /// 指定门店指定参数推送报警信息
        /// </summary>
        /// <param name="pushModel"></param>
        /// <param name="Subject"></param>
        /// <param name="rabbitMQModel"></param>
        /// <returns></returns>
        Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel, string Subject = null, RabbitMQModel rabbitMQModel = null, String paramId = null, string status = null, string title = null);

        /// <summary>
        /// 从设备监测项推送报警信息，自动获取推送的目标门店和参数
        /// </summary>
        /// <param name="pushModel"></param>
        /// <param name="SpotCode"></param>
        /// <returns></returns>
        Task PushRecordMsgAsync(string type, TispRecordItemAlarmDetailViewModel viewModel, TpushMsgModel pushModel = null, string SpotCode = null, string paramId = null, string paramStatus = null, string title = null);
    }
}
