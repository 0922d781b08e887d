using System.Collections.Generic;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 根据角色检索用户Model
    /// </summary>
    public class TsysUserByRoleSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 角色数据
        /// </summary>
        public List<string> Roles { get; set; }
    }
}
