namespace Zentato.Inspection.Model
{
    /// <summary>
    /// AI巡检盒绑定的摄像头
    /// </summary>
    public class TdevBoxDevSpotUpdateModel
    {
        /// <summary>
        /// 中文名称
        /// </summary>
        public string C_ChineseName { get; set; }
        /// <summary>
        /// 英文名称
        /// </summary>
        public string C_EnglishName { get; set; }
        /// <summary>
        /// 分组名称
        /// </summary>
        public string C_GroupName { get; set; }
        /// <summary>
        /// 巡检盒编码，外键关联tdev_box.c_code字段
        /// </summary>
        public string C_BoxCode { get; set; }
        /// <summary>
        /// 巡检点编码，外键关联tdev_spot.c_code
        /// </summary>
        public string C_DevSpotCode { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; }
    }
}
