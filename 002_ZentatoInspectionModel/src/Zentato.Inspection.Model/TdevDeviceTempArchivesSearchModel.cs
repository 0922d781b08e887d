/*
 * Search filter for device template archives by id, name and model code, plus inherited paging
 * settings.
 */
namespace Zentato.Inspection.Model
{ 
    public class TdevDeviceTempArchivesSearchModel : BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        /// <summary>
        /// 设备型号编码（外键关联tdev_device_template.c_code字段）
        /// </summary>
        public string C_DevTempCode { get; set; }
    }
}
