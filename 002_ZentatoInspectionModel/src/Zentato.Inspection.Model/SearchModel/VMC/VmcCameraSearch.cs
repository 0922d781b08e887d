/*
 * Holds camera filters by id, name, number, brand template, store, organization, device operator,
 * type, run status, status and a video time window.
 */
namespace Zentato.Inspection.Model.SearchModel.VMC
{
    public class VmcCameraSearch : BaseSearchModel
    {
        /// <summary>
        /// Every filter is a string, so numeric codes such as C_Type are passed as text, for
        /// example "1".
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 模糊匹配
        /// </summary>
        public string C_Name { get; set; }
        public string C_CameraNo { get; set; }
        /// <summary>
        /// 设备品牌code
        /// </summary>
        public string C_CameraTempCode { get; set; }
        /// <summary>
        /// 门店Code
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 取集团设备Code
        /// </summary>
        public string C_OrgCode { get; set; }
        /// <summary>
        /// 设备运营商Code
        /// </summary>
        public string C_DevCode { get; set; }
        /// <summary>
        /// 枚举量摄焦0,球机1,平移枪机2
        /// </summary>
        public string C_Type { get; set; }

        public string C_RunStatus { get; set; }
        public string C_Status { get; set; }

        /// <summary>
        /// The video window bounds are plain strings and are not parsed here.
        /// </summary>
        public string VideoStartData { get; set; }

        public string VideoEndData { get; set; }
    }
}
