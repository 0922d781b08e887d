using System;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// Instruction view with audit fields; C_Status defaults to "1", D_CreateOn defaults to
    /// DateTime.MinValue when unset, and D_LastUpdatedOn stays null until it is assigned.
    /// C_Protocol holds its code as a string. Its data fields share names and types with
    /// DevInstructionInfo, including the nullable I_ExeOrder.
    /// </summary>
    public class DevInstructionViewModel : BaseViewModel
    {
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
        /// <summary>
        /// 创建人Id
        /// </summary>
        public string C_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string C_Creator { get; set; }
        /// <summary>
        /// 修改人Id
        /// </summary>
        public string C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string C_Modifier { get; set; }
        /// <summary>
        /// 未使用
        /// </summary>
        public string C_CmdCode { get; set; }
        /// <summary>
        /// 未使用
        /// </summary>
        public int? I_ExeOrder { get; set; }
        /// <summary>
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; } = "1";
    }
}
