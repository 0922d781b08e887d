/*
 * Hashes a string with MD5 and returns the 16-byte digest as 32 uppercase hex characters; Verify
 * hashes its second argument the same way and compares.
 */
using System.Security.Cryptography;
using System.Text;

namespace Zentato.Inspection.Model.Common
{
    public class EncryptUtil
    {
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="source">待加密字符串</param>
        /// <returns></returns>
        public static string Encrypt(string source)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] bts = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
                StringBuilder sb = new StringBuilder();

                foreach (byte item in bts)
                {
                    // The "x2" format gives two lowercase hex digits per byte. For example, 0x0A
                    // becomes "0a", and 16 bytes give 32 characters before uppercasing.
                    sb.Append(item.ToString("x2"));
                }
                var mdPwd = sb.ToString();

                return mdPwd.ToUpper();
            }
        }

        /// <summary>
        /// 验证密码
        /// </summary>
        /// <param name="mdPwd">md5加密的密码</param>
        /// <param name="source">待验证的密码</param>
        /// <returns></returns>
        public static bool Verify(string mdPwd, string source)
        {
            // The comparison is ordinal and case-sensitive, so mdPwd must be in uppercase hex to
            // match.
            return mdPwd == EncryptUtil.Encrypt(source).ToUpper();
        }
    }
}
