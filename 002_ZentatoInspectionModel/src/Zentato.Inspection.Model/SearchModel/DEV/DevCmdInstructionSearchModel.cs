namespace Zentato.Inspection.Model.SearchModel.DEV
{
    /// <summary>
    /// Instruction-set filters; codes and names are plain strings and stay null when the caller
    /// leaves them out.
    /// </summary>
    public class DevCmdInstructionSearchModel:BaseSearchModel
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
    }
}
