using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace RALTAFEN.ProductPages
{
    /// <summary>The member login cookie: its name, and the encoding of its values CH_username and CH_userrank
    /// (CH_userid is kept plain). Values are DES-encrypted UTF-8, written as upper-case hex (cookie-safe).</summary>
    public class ProductCMS
    {
        static readonly byte[] Key = Encoding.ASCII.GetBytes("RALTAFEN");

        public static string GetCookieName() { return "YXShopUser"; }

        public static string Encrypt(string value)
        {
            using (DES des = DES.Create())
            {
                byte[] b = Encoding.UTF8.GetBytes(value ?? "");
                return BitConverter.ToString(des.CreateEncryptor(Key, Key).TransformFinalBlock(b, 0, b.Length)).Replace("-", "");
            }
        }

        /// <summary>The text that Encrypt encoded; "" for a missing or damaged value.</summary>
        public static string Decrypt(string value)
        {
            try
            {
                byte[] b = new byte[value.Length / 2];
                for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(value.Substring(2 * i, 2), 16);
                using (DES des = DES.Create()) return Encoding.UTF8.GetString(des.CreateDecryptor(Key, Key).TransformFinalBlock(b, 0, b.Length));
            }
            catch (Exception) { return ""; }
        }

        /// <summary>Logs the member out: the browser drops the login cookie.</summary>
        public static void LoginOut()
        {
            HttpContext.Current.Response.Cookies.Add(new HttpCookie(GetCookieName()) { Expires = DateTime.Now.AddYears(-1) });
        }
    }
}
