using System;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// Instruction-set row; I_ExeOrder is a non-nullable int, so an unset order reads as 0, while
    /// DevInstructionInfo and SendComRabbitMQParam keep their order nullable.
    /// </summary>
    public class DevCmdInstructionViewModel : BaseViewModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 指令集编码
        /// </summary>
        public string C_CmdCode { get; set; }
        /// <summary>
        /// 指令集名称
        /// </summary>
        public string C_CmdName { get; set; }
        /// <summary>
        /// 指令编码
        /// </summary>
        public string C_Instruction { get; set; }
        /// <summary>
        /// 指令名称
        /// </summary>
        public string C_InstructionName { get; set; }
        /// <summary>
        /// 指令排序
        /// </summary>
        public int I_ExeOrder { get; set; }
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
    }
}
