// Stands in for the ChinaBank (网银在线) payment SDK's signer, cn.com.chinabank.CBSecurity.MD5Util,
// an outside library: the two members that payonline/chinabank Send, Receive and AutoReceive call.
using System;
using System.Security.Cryptography;
using System.Text;

namespace cn.com.chinabank.CBSecurity
{
    public class MD5Util
    {
        /// <summary>Upper-case hex MD5 of the text's GB2312 bytes.</summary>
        public static string getMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.GetEncoding("gb2312").GetBytes(text ?? ""))).Replace("-", "");
        }

        /// <summary>True when md5 is the MD5 of text (either letter case).</summary>
        public static bool verifyMD5(string text, string md5) { return string.Equals(getMD5(text), md5, StringComparison.OrdinalIgnoreCase); }
    }
}
