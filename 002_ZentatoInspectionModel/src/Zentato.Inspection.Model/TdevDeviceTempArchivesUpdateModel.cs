namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Has no C_DevTempCode, so this type cannot move an archive to another device model.
    /// </summary>
    public class TdevDeviceTempArchivesUpdateModel
    {
        public string C_Name { get; set; }
        /// <summary>
        /// 模板类型（P：位置线，B：检查项，Z：方案）
        /// </summary>
        public char C_Type { get; set; }
        /// <summary>
        /// 路径
        /// </summary>
        public string C_Url { get; set; }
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
