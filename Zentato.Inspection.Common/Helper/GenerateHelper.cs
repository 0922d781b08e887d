/*
 * Builds an identifier from the local time to the second plus a dashless GUID: 14 + 32 = 46
 * characters.
 */
using System;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 生成唯一编号（用户 C_IDNum，不超过 50 个字符）
    /// </summary>
    public static class GenerateHelper
    {
        public static string generate()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N");
        }
    }
}
