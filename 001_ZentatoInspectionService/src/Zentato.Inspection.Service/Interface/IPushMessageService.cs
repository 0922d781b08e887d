/*
 * Declares one parameterless asynchronous operation, PushMessageToUser, that returns no result.
 */
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.Interface
{
    public interface IPushMessageService
    {
        Task PushMessageToUser();
    }
}
