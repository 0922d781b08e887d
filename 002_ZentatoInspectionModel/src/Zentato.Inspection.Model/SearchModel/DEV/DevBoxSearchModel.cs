namespace Zentato.Inspection.Model.SearchModel.DEV
{
    /// <summary>
    /// Device box filters; every field is a string and stays null when not supplied.
    /// </summary>
    public class DevBoxSearchModel:BaseSearchModel
    {
        /// <summary>
        /// 设备箱ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 设备箱编码
        /// </summary>
        public string C_BoxCode { get; set; }

        /// <summary>
        /// 设备运营商
        /// </summary>
        public string C_DevStoreCode { get; set; }
    }
}
