namespace Zentato.Inspection.Model.SearchModel.DEV
{
    /// <summary>
    /// 调用指令传入的model
    /// </summary>
    public class SendCmdModel
    {
        /// <summary>
        /// 命令Id
        /// </summary>
        public string C_CmdId { get; set; }

        /// <summary>
        /// 交互运营商
        /// </summary>
        public string C_ControlCode { get; set; }

        /// <summary>
        /// 设备运营商
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 交互命令Name
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 交互命令类型  0，显示屏命令。1，智能设备命令。
        /// </summary>
        public string C_Type { get; set; }
    }
}
