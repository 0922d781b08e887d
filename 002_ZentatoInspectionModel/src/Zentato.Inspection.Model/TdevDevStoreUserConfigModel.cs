using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// UserConfigList has no initializer, so it stays null until assigned rather than empty.
    /// </summary>
    public class TdevDevStoreUserConfigViewModel
    {
        /// <summary>
        /// 用户配置项列表
        /// </summary>
        public IEnumerable<DevStoreUser> UserConfigList { get; set; }
    }

    /// <summary>
    /// One user entry. Sort is nullable, so an entry may have no sort order.
    /// </summary>
    public class DevStoreUser
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 用户角色
        /// </summary>
        public string UserRole { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? Sort { get; set; }
    }
}
