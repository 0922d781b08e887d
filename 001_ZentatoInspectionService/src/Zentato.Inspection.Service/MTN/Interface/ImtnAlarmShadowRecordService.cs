/*
 * Declares the service for alarm shadow records. It inherits the string-keyed base members and
 * adds one query filtered by AlarmShadowRecordSearch.
 */
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.MTN.Interface
{
    public interface ImtnAlarmShadowRecordService : IBaseService<AlarmShadowRecordModel>, IBaseServiceById<AlarmShadowRecordModel, string>
    {
        Task<IEnumerable<AlarmShadowRecordModel>> GetConditionAsync(AlarmShadowRecordSearch searchModel);
    }
}
