using System;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
   /// <summary>
   /// Command view; C_Status defaults to "1", so a new instance reads as valid until it is set.
   /// C_Type holds its code as a string. B_RollBack is an unsigned long, not a bool, so it accepts
   /// any non-negative number. D_LastUpdatedOn is nullable, unlike D_CreateOn.
   /// </summary>
   public class DevCmdViewModel : BaseViewModel
    {
        /// <summary>
        /// 命令ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 命令名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 命令编号
        /// </summary>
        public string C_Number { get; set; }
        /// <summary>
        /// 命令描述
        /// </summary>
        public string C_Description { get; set; }
        /// <summary>
        /// 命令类型（0，触摸屏命令。1，显示屏命令。2，智能设备命令）
        /// </summary>
        public string C_Type { get; set; }
        /// <summary>
        /// 命令类型（0，触摸屏命令。1，显示屏命令。2，智能设备命令）
        /// </summary>
        public string C_TypeName { get; set; }
        /// <summary>
        /// 运营商公司
        /// </summary>
        public string C_OrgCode { get; set; }
        /// <summary>
        /// 运营商公司
        /// </summary>
        public string C_OrgName { get; set; }
        /// <summary>
        /// 逆向命令
        /// </summary>
        public ulong B_RollBack { get; set; }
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
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; } = "1";
    }
}
