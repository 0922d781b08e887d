using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel.SYS
{
    /// <summary>
    /// Link row between a role and a hand record, both referenced by Guid.
    /// </summary>
    public class TSYSRoleHandViewModel : BaseViewModel
    {
        /// <summary>
        /// 角色编码
        /// </summary>
        public Guid C_RoleCode { get; set; }
        /// <summary>
        /// 房子编码
        /// </summary>
        public Guid C_HandCode { get; set; }
    }

    /// <summary>
    /// Role-hand link joined with role and hand names, serial number and device codes.
    /// </summary>
    public class TSYSRoleHandModel: BaseViewModel
    {
        /// <summary>
        /// 角色编码
        /// </summary>
        public Guid C_RoleCode { get; set; }
        /// <summary>
        /// 角色名称
        /// </summary>
        public string C_RoleName { get; set; }
        /// <summary>
        /// 房子编码
        /// </summary>
        public Guid C_HandCode { get; set; }
        /// <summary>
        /// 房子名称
        /// </summary>
        public string C_HandName { get; set; }
        /// <summary>
        /// 序列号
        /// </summary>
        public string C_HandNo { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public string C_MachineCode { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        public string C_Marker { get; set; }
    }

    /// <summary>
    /// Assigns a set of hands to one role. HandList is null unless sent, and repeated Guids are not
    /// removed here.
    /// </summary>
    public class AddRoleHandModel
    {
        /// <summary>
        /// 角色编码
        /// </summary>
        public Guid C_RoleCode { get; set; }
        /// <summary>
        /// 房子
        /// </summary>
        public List<Guid> HandList { get; set; }
    }
}
