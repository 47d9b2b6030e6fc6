using System;
using System.Text.RegularExpressions;
using System.Web;

namespace DrabeTra
{
    /// <summary>The pages' small helpers: alerts, checks of request values, splitting and cookies.</summary>
    public class DrabeTra_fc
    {
        static HttpResponse Res { get { return HttpContext.Current.Response; } }

        /// <summary>Writes an alert and goes back; the page goes on running (callers end it where they need to).</summary>
        public static void Show_Msg(string msg) { Script(msg, "history.back();"); }

        /// <summary>Writes an alert, then goes to url.</summary>
        public static void Show_Msg(string msg, string url) { Script(msg, "location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';"); }

        static void Script(string msg, string then) { Res.Write("<script type=\"text/javascript\">alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');" + then + "</script>"); }

        /// <summary>True when value is a whole number of digits.</summary>
        public static bool RteNum(string value) { return value != null && Regex.IsMatch(value, "^[0-9]{1,9}$"); }

        /// <summary>Stops the request with an alert when a given value is not a number; a missing value passes.</summary>
        public static void Check_num(string value)
        {
            if (!string.IsNullOrEmpty(value) && !RteNum(value)) Stop("参数错误");
        }

        /// <summary>The value as an int, 0 when it is not a number.</summary>
        public static int Checknumber(string value) { return RteNum(value) ? int.Parse(value) : 0; }

        /// <summary>Stops the request with an alert when value holds SQL injection marks.</summary>
        public static void check_str(string value)
        {
            if (value != null && Regex.IsMatch(value, @"['"";]|--|/\*|\b(exec|insert|select|delete|update|drop|truncate|declare)\b", RegexOptions.IgnoreCase)) Stop("含有非法字符");
        }

        public static void check_str1(string value) { check_str(value); }

        static void Stop(string msg) { Show_Msg(msg); Res.End(); }

        /// <summary>Text made safe inside a quoted SQL string.</summary>
        public static string newstr(string value) { return value == null ? null : value.Replace("'", "''"); }

        /// <summary>The first length characters of value.</summary>
        public static string newstr(string value, int length) { return value.Length > length ? value.Substring(0, length) : value; }

        public static string[] ret_Arry(string value) { return ret_Arry(value, ','); }

        /// <summary>value split at separator, with at least two parts (missing ones empty).</summary>
        public static string[] ret_Arry(string value, char separator)
        {
            string[] a = (value ?? "").Split(separator);
            return a.Length > 1 ? a : new[] { a[0], "" };
        }

        /// <summary>The admin permission string "0|1|..." (or any '|' list) split into its parts.</summary>
        public static string[] ret_Power(string diction) { return (diction ?? "").Split('|'); }

        /// <summary>True when no administrator is logged in (no admin cookie).</summary>
        public static bool Exec_check()
        {
            HttpCookie c = HttpContext.Current.Request.Cookies["adminlogin"];
            return c == null || string.IsNullOrEmpty(c["yx_admin"]);
        }

        /// <summary>Makes the browser drop the cookie.</summary>
        public void DropCookie(string cookieName)
        {
            Res.Cookies.Add(new HttpCookie(cookieName) { Expires = DateTime.Now.AddYears(-1) });
        }
    }
}
