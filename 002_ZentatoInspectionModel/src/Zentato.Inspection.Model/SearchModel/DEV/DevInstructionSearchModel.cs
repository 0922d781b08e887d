namespace Zentato.Inspection.Model.SearchModel.DEV
{
   /// <summary>
   /// Instruction filters; CmdCode has no C_ prefix, so a binding must use that exact name.
   /// C_Protocol and C_Status hold their codes as strings.
   /// </summary>
   public class DevInstructionSearchModel:BaseSearchModel
    {
        /// <summary>
        /// 命令code
        /// </summary>
        public string CmdCode { get; set; }
        /// <summary>
        /// 指令ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 查询指令名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 查询设备协议
        /// </summary>
        public string C_Protocol { get; set; }
        /// <summary>
        /// 未使用
        /// </summary>
        public string C_BoxCode { get; set; }
        /// <summary>
        /// 查询状态
        /// </summary>
        public string C_Status { get; set; }
    }
}
