namespace Zentato.Inspection.Model.SearchModel.DEV
{
   /// <summary>
   /// Command filters; C_Type and C_Status hold their numeric codes as strings, such as "0" or "1".
   /// </summary>
   public class DevCmdSearchModel:BaseSearchModel
    {
        /// <summary>
        /// 命令ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 查询命令名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 命令类型（0，触摸屏命令。1，显示屏命令。2，智能设备命令）
        /// </summary>
        public string C_Type { get; set; }
        public string C_OrgCode { get; set; }
        /// <summary>
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; }
    }
}
