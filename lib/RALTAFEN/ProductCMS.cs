using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace RALTAFEN.ProductPages
{
    /// <summary>The member login cookie: its name, and the encoding of its values CH_username and CH_userrank
    /// (CH_userid is kept plain). Values are DES-encrypted UTF-8, written as upper-case hex (cookie-safe).
    /// CH_sign is the server's signature over the three, made at login (Sign) and checked on each request.</summary>
    public class ProductCMS
    {
        static readonly byte[] Key = Encoding.ASCII.GetBytes("RALTAFEN");
        static readonly byte[] SignKey = new HMACSHA256().Key; // random, kept only in this process: a restart ends the logins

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

        /// <summary>HMAC of the login cookie's CH_userid, CH_username and CH_userrank, as upper-case hex.</summary>
        public static string Sign(HttpCookie user)
        {
            using (HMACSHA256 h = new HMACSHA256(SignKey))
            {
                byte[] b = Encoding.UTF8.GetBytes(user.Values["CH_userid"] + "|" + user.Values["CH_username"] + "|" + user.Values["CH_userrank"]);
                return BitConverter.ToString(h.ComputeHash(b)).Replace("-", "");
            }
        }

        /// <summary>Logs the member out: the browser drops the login cookie.</summary>
        public static void LoginOut()
        {
            HttpContext.Current.Response.Cookies.Add(new HttpCookie(GetCookieName()) { Expires = DateTime.Now.AddYears(-1) });
        }
    }
}
