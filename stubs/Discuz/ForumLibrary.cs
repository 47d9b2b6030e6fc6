// Stands in for the forum library's API, outside code: only the members that login.aspx.cs (forum login) and
// Default.aspx.cs (logout) call, doing their work on the forum tables in the site's own database
// (connection string appSettings "YXPath"; tables dnt_users, dnt_online, dnt_failedlogins).
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Discuz.Common;
using Discuz.Config;
using Discuz.Entity;

namespace Discuz.Config
{
    public class BaseConfigs { public static string GetTablePrefix { get { return "dnt_"; } } }

    public class GeneralConfigInfo
    {
        /// <summary>Minutes after which an online row that was not refreshed is dropped.</summary>
        public int Onlinetimeout { get; set; }
        /// <summary>Key mixed into the password value of the forum cookie.</summary>
        public string Passwordkey { get; set; }
        /// <summary>0 none, 1 e-mail, 2 administrator verification of new members.</summary>
        public int Regverify { get; set; }
    }

    public class GeneralConfigs
    {
        public static GeneralConfigInfo GetConfig() { return new GeneralConfigInfo { Onlinetimeout = 20, Passwordkey = "yxshop-forum" }; }
    }
}

namespace Discuz.Common
{
    public class DNTRequest
    {
        public static string GetIP()
        {
            string ip = HttpContext.Current.Request.UserHostAddress;
            return string.IsNullOrEmpty(ip) ? "127.0.0.1" : ip;
        }

        /// <summary>The posted (else query string) value of key, "" when absent.</summary>
        public static string GetString(string key)
        {
            HttpRequest r = HttpContext.Current.Request;
            return r.Form[key] ?? r.QueryString[key] ?? "";
        }
    }
}

namespace Discuz.Entity
{
    public class ShortUserInfo { public int Groupid { get; set; } }
}

namespace Discuz.Forum
{
    static class Db
    {
        static readonly string Connection = ConfigurationManager.AppSettings["YXPath"];

        static SqlCommand Cmd(SqlConnection c, string sql, object[] args)
        {
            c.Open();
            SqlCommand cmd = new SqlCommand(sql.Replace("{p}", BaseConfigs.GetTablePrefix), c);
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Runs sql ({p} = table prefix, @p0.. = args).</summary>
        public static void Exec(string sql, params object[] args)
        {
            using (SqlConnection c = new SqlConnection(Connection)) Cmd(c, sql, args).ExecuteNonQuery();
        }

        /// <summary>The first row's columns, or null when there is no row.</summary>
        public static object[] Row(string sql, params object[] args)
        {
            using (SqlConnection c = new SqlConnection(Connection))
            using (SqlDataReader r = Cmd(c, sql, args).ExecuteReader())
            {
                if (!r.Read()) return null;
                object[] v = new object[r.FieldCount];
                r.GetValues(v);
                return v;
            }
        }

        public static string Md5(string s)
        {
            using (MD5 m = MD5.Create())
                return BitConverter.ToString(m.ComputeHash(Encoding.UTF8.GetBytes(s ?? ""))).Replace("-", "").ToLower();
        }
    }

    public class Users
    {
        /// <summary>The uid of userName when password matches its stored password (lower-case hex MD5, as registration
        /// writes it; originalPassword true = password is the plain text to hash), else -1.</summary>
        public static int CheckPassword(string userName, string password, bool originalPassword)
        {
            if (string.IsNullOrEmpty(userName) || password == null) return -1;
            object[] r = Db.Row("select uid, password from {p}users where username=@p0", userName);
            string given = originalPassword ? Db.Md5(password) : password;
            return r != null && string.Equals(Convert.ToString(r[1]), given, StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(r[0]) : -1;
        }

        /// <summary>The user's row, or null.</summary>
        public static ShortUserInfo GetShortUserInfo(int uid)
        {
            object[] r = Db.Row("select groupid from {p}users where uid=@p0", uid);
            return r == null ? null : new ShortUserInfo { Groupid = r[0] is DBNull ? 0 : Convert.ToInt32(r[0]) };
        }

        /// <summary>Adds the minutes since the user's online row began to oltime.</summary>
        public static void UpdateOnlineTime(int uid)
        {
            object[] r = Db.Row("select logintime from {p}online where olid=@p0", uid);
            if (r == null || r[0] is DBNull) return;
            int minutes = (int)Math.Max(0, (DateTime.Now - Convert.ToDateTime(r[0])).TotalMinutes);
            Db.Exec("update {p}users set oltime=oltime+@p0 where uid=@p1", minutes, uid);
        }

        public static void UpdateUserLastvisit(int uid, string ip)
        {
            Db.Exec("update {p}users set lastvisit=@p0, lastip=@p1 where uid=@p2", DateTime.Now, ip ?? "", uid);
        }
    }

    public class ActionInfo { public int ActionID { get; set; } }

    public class UserAction { public static readonly ActionInfo Login = new ActionInfo { ActionID = 1 }; }

    public class OnlineUsers
    {
        /// <summary>Drops rows idle for more than timeout minutes, then writes row olid (the user's uid): its action,
        /// forum, ip and time; a new row records the user's name and login time and marks the user online.</summary>
        public static void UpdateAction(int olid, int action, int forumId, int timeout)
        {
            DateTime now = DateTime.Now;
            Db.Exec("delete from {p}online where lastupdatetime<@p0", now.AddMinutes(-Math.Max(timeout, 1)));
            if (Db.Row("select olid from {p}online where olid=@p0", olid) != null)
                Db.Exec("update {p}online set action=@p0, forumid=@p1, ip=@p2, lastupdatetime=@p3 where olid=@p4", action, forumId, DNTRequest.GetIP(), now, olid);
            else
            {
                Db.Exec("insert into {p}online (olid, userid, username, ip, action, forumid, logintime, lastupdatetime) select @p0, uid, username, @p1, @p2, @p3, @p4, @p4 from {p}users where uid=@p0",
                    olid, DNTRequest.GetIP(), action, forumId, now);
                Db.Exec("update {p}users set onlinestate=1 where uid=@p0", olid);
            }
        }

        /// <summary>Removes online row olid and marks the user offline.</summary>
        public static void DeleteRows(int olid)
        {
            Db.Exec("delete from {p}online where olid=@p0", olid);
            Db.Exec("update {p}users set onlinestate=0 where uid=@p0", olid);
        }
    }

    public class LoginLogs
    {
        const int WindowMinutes = 15;

        /// <summary>The failed logins from ip in the last 15 minutes, one more counted first when flag is true.</summary>
        public static int UpdateLoginLog(string ip, bool flag)
        {
            DateTime now = DateTime.Now;
            object[] r = Db.Row("select errcount, lastupdate from {p}failedlogins where ip=@p0", ip);
            int count = r == null || r[1] is DBNull || Convert.ToDateTime(r[1]) < now.AddMinutes(-WindowMinutes) ? 0 : Convert.ToInt32(r[0]);
            if (!flag) return count;
            count++;
            if (r == null) Db.Exec("insert into {p}failedlogins (ip, errcount, lastupdate) values (@p0, @p1, @p2)", ip, count, now);
            else Db.Exec("update {p}failedlogins set errcount=@p1, lastupdate=@p2 where ip=@p0", ip, count, now);
            return count;
        }

        public static void DeleteLoginLog(string ip) { Db.Exec("delete from {p}failedlogins where ip=@p0", ip); }
    }

    public class UserCredits
    {
        /// <summary>Recounts the user's credits from its posts (one credit a post).</summary>
        public static void UpdateUserCredits(int uid) { Db.Exec("update {p}users set credits=posts where uid=@p0", uid); }
    }

    public class ForumUtils
    {
        public const string CookieName = "dnt";

        /// <summary>Sets the forum cookie: userid, password (MD5 of the stored password and passwordKey) and expires
        /// (days; 0 = until the browser closes).</summary>
        public static void WriteUserCookie(int uid, int expires, string passwordKey)
        {
            object[] r = Db.Row("select password from {p}users where uid=@p0", uid);
            if (r == null) return;
            HttpCookie c = new HttpCookie(CookieName) { Path = "/", HttpOnly = true };
            c.Values["userid"] = uid.ToString();
            c.Values["password"] = Db.Md5(Convert.ToString(r[0]) + passwordKey);
            c.Values["expires"] = expires.ToString();
            if (expires > 0) c.Expires = DateTime.Now.AddDays(expires);
            HttpContext.Current.Response.AppendCookie(c);
        }

        public static void ClearUserCookie()
        {
            HttpContext.Current.Response.AppendCookie(new HttpCookie(CookieName, "") { Path = "/", Expires = DateTime.Now.AddYears(-1) });
        }
    }
}
