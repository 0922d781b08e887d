/*
 * Extends BaseSearchModel with a device-box code filter for migration records.
 */
namespace Zentato.Inspection.Model.ViewModel.DEV
{
   public class dev_DevBoxMigrateSearchModel:BaseSearchModel
    {
        /// <summary>
        /// 设备箱编码
        /// </summary>
        public string C_DevBoxCode { get; set; }
    }
}
