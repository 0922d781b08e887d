namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// Instruction row without audit fields; I_ExeOrder is nullable here, unlike
    /// DevCmdInstructionViewModel. C_Protocol holds the protocol code as a string and
    /// C_ProtocolName holds its text.
    /// </summary>
    public class DevInstructionInfo
    {
        /// <summary>
        /// 未使用
        /// </summary>
        public string C_CmdCode { get; set; }
        /// <summary>
        /// 未使用
        /// </summary>
        public int? I_ExeOrder { get; set; }
        /// <summary>
        /// 指令ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 指令名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 指令编号
        /// </summary>
        public string C_Number { get; set; }
        /// <summary>
        /// 指令协议（0，ModbusRtu。1，ModbusTcp。3，透传。4，SPSS。5，ICP卡。6，自定义协议。7，NVICLED协议）
        /// </summary>
        public string C_Protocol { get; set; }
        /// <summary>
        /// 指令协议（0，ModbusRtu。1，ModbusTcp。3，透传。4，SPSS。5，ICP卡。6，自定义协议。7，NVICLED协议）
        /// </summary>
        public string C_ProtocolName { get; set; }
        /// <summary>
        /// 指令参数
        /// </summary>
        public string C_Params { get; set; }
        /// <summary>
        /// 未使用
        /// </summary>
        public string C_BoxCode { get; set; }
        /// <summary>
        /// 未使用
        /// </summary>
        public string C_BoxName { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
    }
}
