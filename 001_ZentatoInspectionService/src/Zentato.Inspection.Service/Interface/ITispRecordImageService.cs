using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡检记录图片
    /// </summary>
    public interface ITispRecordImageService
    {
        /// <summary>
        /// 巡检记录图片新增
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        Task CreateOneAsync(TispRecordImageViewModel viewModel);
    }
}
