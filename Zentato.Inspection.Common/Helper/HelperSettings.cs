/*
 * Until Configuration is assigned, Get returns null for every key, and the helpers fall back to
 * their own defaults.
 */
using Microsoft.Extensions.Configuration;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 静态帮助类读取的配置（程序启动时由组合根设置）
    /// </summary>
    public static class HelperSettings
    {
        public static IConfiguration Configuration { get; set; }

        public static string Get(string key) => Configuration?[key];
    }
}
