/*
 * Hooks ASP.NET application, session, request and profile events. At start-up it reads the site's
 * base URL from the database and sends any request that is not the admin page to a member sub-area
 * page, using a name taken from the request URL. Each request then has its query-string and form
 * values checked against a list of SQL and script keywords before the page runs. After session
 * state is acquired, the session's member fields are rebuilt from a signed cookie. When an
 * anonymous visitor's profile is migrated, its shopping cart and wish list are carried over.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Profile;
using System.Web.Security;
using PetShop.Model;
using System.Data;
using System.Data.SqlClient;
using RALTAFEN.Pages;


namespace ASP
{
    public class global_asax : HttpApplication
    {
        #region event
        #region Profile_MigrateAnonymous
        /// <summary>
        /// Reads the profile stored under the anonymous ID and copies its cart and wish-list items
        /// into the new instance created first. The anonymous profile and its identifier are
        /// dropped only after the copy, and the new instance is saved last.
        /// </summary>
        private void Profile_MigrateAnonymous(Object sender, ProfileMigrateEventArgs e)
        {
            ProfileCommon anonymous = new ProfileCommon();
            ProfileCommon authenticated = (ProfileCommon)anonymous.GetProfile(e.AnonymousID);
            foreach (CartItemInfo item in authenticated.ShoppingCart.CartItems)
            {
                anonymous.ShoppingCart.Add(item);
            }
            foreach (CartItemInfo item in authenticated.WishList.CartItems)
            {
                anonymous.WishList.Add(item);
            }
            ProfileManager.DeleteProfile(e.AnonymousID);
            AnonymousIdentificationModule.ClearAnonymousIdentifier();
            anonymous.Save();
        }
        #endregion

        #region Application_Start
        private void Application_Start(Object sender, EventArgs e)
        {
            ///应用程序启动时执行
            Application["YX_Title"] = "";//平台网站标题
            Application["http"] = "";//平台网站域名
            Application["keyswords"] = "";
            Application["Exc"] = "";
            // ExecuteScalar returns the first column of the first row, so only one YX_WebInfo
            // row's URL is used.
            string str = "select yx_weburl from YX_WebInfo";//生成域名路径
            //开始
            AppSettingsReader reader = new AppSettingsReader();
            // The "YXPath" appSettings value is used as the connection string.
            string connstr = reader.GetValue("YXPath", typeof(string)).ToString();
            SqlConnection conn = new SqlConnection(connstr);
            conn.Open();
            SqlCommand cmd = new SqlCommand(str, conn);
            string yx_weburl = cmd.ExecuteScalar().ToString();
            conn.Close();
            //结束
            string SqlStr = System.Web.HttpContext.Current.Request.Url.ToString();
            Application["Server_name"] = SqlStr;//取当前路径
            // Only the exact admin entry URL, built as base URL plus "admin/YX_AdminWeb.aspx",
            // skips the redirect below.
            if (SqlStr.ToString() != (yx_weburl + "admin/YX_AdminWeb.aspx"))
            {
                string UrlStr = "";
                SqlStr = SqlStr.Replace("http://", "");
                SqlStr = SqlStr.Replace("www.", "");
                SqlStr = SqlStr.Replace(".com", "");
                SqlStr = SqlStr.Replace(".cn", "");
                SqlStr = SqlStr.Replace(".net", "");
                SqlStr = SqlStr.Replace(".name", "");
                SqlStr = SqlStr.Replace(".biz", "");
                SqlStr = SqlStr.Replace(".com.cn", "");
                SqlStr = SqlStr.Replace(".net.cn", "");
                SqlStr = SqlStr.Replace(".gov", "");
                SqlStr = SqlStr.Replace(".gov.cn", "");
                SqlStr = SqlStr.Replace(".mobi", "");
                SqlStr = SqlStr.Replace(".cc", "");
                SqlStr = SqlStr.Replace(".tv", "");
                SqlStr = SqlStr.Replace(".asia", "");
                string[] UrlStrArray = SqlStr.Split('.');
                UrlStr = UrlStrArray[0].ToString();
                // Passing true ends the current response after the redirect.
                System.Web.HttpContext.Current.Response.Redirect(yx_weburl + "vipuser/YX_SecondArea.aspx?username=" + UrlStr + "", true);
            }
        #endregion
        }
        #region Application_End
        private void Application_End(Object sender, EventArgs e)
        {
            //  Code that runs on application shutdown
        }
        #endregion

        #region Application_Error
        private void Application_Error(Object sender, EventArgs e)
        {
            // Code that runs when an unhandled error occurs

        }
        #endregion

        #region Session_Start
        private void Session_Start(Object sender, EventArgs e)
        {
            // Code that runs when a new session is started

        }
        #endregion

        #region Session_End
        private void Session_End(Object sender, EventArgs e)
        {
            // Code that runs when a session ends. 
            // Note: The Session_End event is raised only when the sessionstate mode
            // is set to InProc in the Web.config file. If session mode is set to StateServer 
            // or SQLServer, the event is not raised.

        }
        #endregion
        #endregion
        /// <summary>
        /// Runs before every request, ahead of session state.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            StartProcessRequest();
        }
        private void StartProcessRequest()
        {
            try
            {
                string getkeys = "";
                ArticleCMS _ArticleCMS = new ArticleCMS();
                string pageUrl = _ArticleCMS.Hope_SitUrl + "default.aspx";
                // The URL is lowercased, so "/Admin/" and ".ASHX" are also exempt from the checks.
                if (Request.Url.ToString().ToLower().Contains("/admin/") == false
                    && Request.Url.ToString().ToLower().Contains(".ashx") == false)
                {
                    if (HttpContext.Current.Request.QueryString != null)
                    {
                        for (int i = 0; i < HttpContext.Current.Request.QueryString.Count; i++)
                        {
                            getkeys = HttpContext.Current.Request.QueryString.Keys[i];
                            // The first value that fails writes the message and ends the response,
                            // so later values are not checked.
                            if (!ProcessSqlStr(HttpContext.Current.Request.QueryString[getkeys]))
                            {
                                HttpContext.Current.Response.Write("你输入的含有危险字符");
                                HttpContext.Current.Response.End();
                            }
                        }
                    }
                    if (HttpContext.Current.Request.Form != null)
                    {
                        for (int i = 0; i < HttpContext.Current.Request.Form.Count; i++)
                        {
                            getkeys = HttpContext.Current.Request.Form.Keys[i];
                            // View state is exempt because its encoded text could contain a listed
                            // keyword by chance.
                            if (getkeys != "__VIEWSTATE")
                            {
                                if (!ProcessSqlStr(HttpContext.Current.Request.Form[getkeys]))
                                {
                                    HttpContext.Current.Response.Write("你输入的含有危险字符");
                                    HttpContext.Current.Response.End();
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        // 会员页面读 Session["userid"]/Session["username"]：取自会员 cookie；签名不符的 cookie 不算登录
        protected void Application_PostAcquireRequestState(object sender, EventArgs e)
        {
            // A cookie whose CH_sign value differs from the computed signature is removed from the
            // request's cookie collection, so later code in this request does not see it.
            HttpCookie user = Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()];
            if (user != null && user.Values["CH_sign"] != RALTAFEN.ProductPages.ProductCMS.Sign(user))
            {
                Request.Cookies.Remove(user.Name);
                user = null;
            }
            // Session is null for handlers that do not use session state, and those requests are
            // left alone.
            if (Context.Session != null)
            {
                // Both fields are cleared on every request, so a session keeps no earlier login
                // when the cookie is missing or invalid. The user ID is copied as is, and the user
                // name is stored decrypted.
                Session["userid"] = null;
                Session["username"] = null;
                if (user != null)
                {
                    Session["userid"] = user.Values["CH_userid"];
                    Session["username"] = RALTAFEN.ProductPages.ProductCMS.Decrypt(user.Values["CH_username"]);
                }
            }
        }
        /// <summary>
        /// Returns false when the lowercased input contains any listed item as a plain substring.
        /// For example, "selected" matches "select" and "3*4" matches "*". Input that is empty or
        /// only whitespace returns true. A null input makes Trim throw, and the catch turns that
        /// into false.
        /// </summary>
        private bool ProcessSqlStr(string Str)
        {
            bool ReturnValue = true;
            try
            {
                if (Str.Trim() != "")
                {
                    // The items are lowercase because only the input is lowercased before
                    // matching.
                    string SqlStr = "exec|insert|select|delete|update|count|*|master|truncate|declare|script|unicode|substring|nchar|cmdshell|db_name|sysobjects|col_name|object_id|xtype";
                    foreach (string SqlStrItem in SqlStr.Split('|'))
                    {
                        if (Str.ToLower().IndexOf(SqlStrItem) >= 0)
                        {
                            ReturnValue = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                ReturnValue = false;
            }
            return ReturnValue;
        }
    }
}

// The run-time compiler names its own class for Global.asax ASP.global_asax, so Global.asax inherits this one.
public class GlobalApplication : ASP.global_asax { }
