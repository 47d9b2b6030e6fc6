/*
 * Handles a posted member login. The name and password are read from the form and cleaned, the
 * password is hashed, and a matching row is looked up in YX_UserInfo. On a match the approval flag
 * is checked, the login count is raised through UpdateUser, and a signed cookie is written. When
 * the forum is switched on, the code then either creates a forum account with insert_NTbbs or
 * signs in to the forum through writecookie, and insert_NTbbs also ends by calling writecookie.
 * The user is finally redirected according to the "url" and "reg" cookies, and IsLocalUrl limits
 * where a stored url may lead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; //加此命名空间 
using System.Text; //过滤sql及html敏感字符 
using System.Data.OleDb;
using System.Text.RegularExpressions;
using DrabeTra;
using RALTAFEN.ProductPages;
using Discuz.Config;
using Discuz.Forum;
using Discuz.Common;
using Discuz.Entity;
public partial class login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.DrabeTra_CMS w = new DrabeTra_CMS();
        // Both fields must be present in the posted form; if either is missing a message is shown
        // and no database work is done.
        if (Request.Form["Yx_vipName"] == null || Request.Form["Yx_vipPassword"] == null)
        {
            DrabeTra_fc.Show_Msg("请输入用户名密码", "Yx_VipLogin.aspx");
            return;
        }
        // ClearInputString returns an empty string rather than null for empty input, so this
        // condition holds whenever both fields were posted; passing the field's own length means
        // nothing is truncated.
        if (ClearInputString(Request.Form["Yx_vipName"], Request.Form["Yx_vipName"].Length) != null && ClearInputString(Request.Form["Yx_vipPassword"], Request.Form["Yx_vipPassword"].Length) != null)
        {
            YX_sql Yx_allinfo = new YX_sql();
            Yx_allinfo.Open();
            // The password is cleaned, passed through DrabeTra_fc.newstr, then MD5-hashed into the
            // uppercase hex form HashPasswordForStoringInConfigFile returns, so YX_UserPassWd must
            // hold that same form.
            string yxMD5 = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(ClearInputString(Request.Form["Yx_vipPassword"], Request.Form["Yx_vipPassword"].Length)), "md5");

            string yxStr = "SELECT * FROM YX_UserInfo WHERE YX_User=@YX_User and YX_UserPassWd =@YX_UserPassWd";
            SqlCommand yxSqlCommand = new SqlCommand(yxStr, Yx_allinfo.con);
            // The name is cleaned the same way, so a stored name containing spaces, quotes or
            // angle brackets can never match.
            yxSqlCommand.Parameters.AddWithValue("@YX_User", ClearInputString(Request.Form["Yx_vipName"], Request.Form["Yx_vipName"].Length));
            yxSqlCommand.Parameters.AddWithValue("@YX_UserPassWd", yxMD5);
            SqlDataReader yx = yxSqlCommand.ExecuteReader();
            try
            {
                if (yx.Read())
                {
                    // An approval flag of 0 shows a message and Response.End stops the request
                    // before any cookie is written.
                    if (Convert.ToInt32(yx["YX_SHE"]) == 0)
                    {
                        DrabeTra_fc.Show_Msg("你的账户还未通过管理员的审核");
                        Response.End();
                    }
                    // The cookie reads columns by position (0 = id, 1 = name, 2 = rank), which
                    // depends on the column order of YX_UserInfo returned by SELECT *.
                    HttpCookie myuser = new HttpCookie(ProductCMS.GetCookieName());//存储用户登录信息 
                    // Example: a stored YX_LoginNum of 4 is written back as 5.
                    int num = Convert.ToInt32(yx["YX_LoginNum"]) + 1;
                    string time = DateTime.Now.ToString();
                    // UpdateUser opens its own connection because this reader is still open on
                    // Yx_allinfo.con.
                    UpdateUser(num, time, yx[0].ToString());
                    myuser.Values.Add("CH_username", ProductCMS.Encrypt(yx[1].ToString()));
                    myuser.Values.Add("CH_userid", yx[0].ToString());
                    myuser.Values.Add("CH_userrank", ProductCMS.Encrypt(yx[2].ToString()));
                    // Sign is added last so that it covers the three values already in the cookie.
                    myuser.Values.Add("CH_sign", ProductCMS.Sign(myuser));
                    myuser.HttpOnly = false;
                    Response.AppendCookie(myuser);//写入cookie 
                    Request.Cookies.Set(myuser);//Mono does not copy response cookies into the request as ASP.NET does
                    int BbsOpen = w.bbsopen;//看论坛是否开放 
                    if (BbsOpen == 1)
                    {
                        string _StrTablePrefix = BaseConfigs.GetTablePrefix;
                        // Single quotes in the name are doubled so the name stays one SQL string
                        // literal.
                        string s = "select * from " + _StrTablePrefix + "users where username='" + yx[1].ToString().Replace("'", "''") + "'"; //查询sql语句 
                        // These values are copied out because the reader is closed on the next
                        // line, before the connection runs the forum query.
                        string vipname = yx["yx_user"].ToString();
                        string vipPass = yx["yx_userpasswd"].ToString();
                        string vipEmail = yx["yx_useremail"].ToString();
                        yx.Close();
                        Yx_allinfo.Open();
                        // A result of 0 is taken to mean that no forum user with this name exists
                        // yet.
                        int i = Yx_allinfo.YX_Execint(s);
                        if (i == 0)
                        {
                            //插入新记录 
                            insert_NTbbs(vipname, vipPass, vipEmail);
                        }
                        else
                        {
                            writecookie();
                        }
                    }
                }
                else
                {
                    DrabeTra_fc.Show_Msg("帐号错误或密码错误", w.Hope_SitUrl + "Yx_VipLogin.aspx");
                }
                // In the forum branch the reader was already closed above; calling Close again on
                // a closed SqlDataReader has no effect.
                yx.Close();
                yx.Dispose();
                if (Request.Cookies[ProductCMS.GetCookieName()] != null)
                {
                    if (Request.Cookies["url"] != null)
                    {
                        // A stored url that contains Login_Stat.aspx is treated as coming from the
                        // registration flow.
                        if (!Request.Cookies["url"].Value.Contains("Login_Stat.aspx"))
                        {//cookies不是来自于会员注册页面 
                            if (IsLocalUrl(Request.Cookies["url"].Value))
                            {
                                Response.Redirect(Request.Cookies["url"].Value);
                            }
                            else
                            {
                                Response.Redirect(w.Hope_SitUrl + "vipuser/default_vip.aspx");
                            }
                        }
                        else
                        {//来自会员注册页面 
                            if (Request.Cookies["reg"] != null)
                            {
                                // The "reg" cookie is expired so that a later login does not take
                                // this branch again.
                                Response.Cookies["reg"].Expires = System.DateTime.Now;
                                Response.Redirect(w.Hope_SitUrl + "vipuser/default_vip.aspx");
                            }
                            else
                            {
                                Response.Redirect("Default.aspx");
                            }
                        }
                    }
                    else
                    {//没有跳转页面 
                        Response.Redirect(w.Hope_SitUrl + "vipuser/default_vip.aspx");
                    }

                }
            }
            catch (Exception ex)
            {
                // Any error is written to the page as its message, and the finally block still
                // closes the main connection.
                Response.Write(ex.Message);
            }
            finally
            {
                Yx_allinfo.Close();
            }

        }
    }

    /// <summary>
    /// 判断跳转地址是否属于本站
    /// </summary>
    /// <param name="url">跳转地址</param>
    /// <returns></returns>
    private bool IsLocalUrl(string url)
    {
        // Returns false for null or empty input, so a blank "url" cookie leads to the default
        // member page.
        if (string.IsNullOrEmpty(url))
        {
            return false;
        }
        Uri absolute;
        if (Uri.TryCreate(url, UriKind.Absolute, out absolute))
        {
            return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
                && string.Equals(absolute.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }
        // Relative paths such as "/vipuser/a.aspx" pass, but those starting with "//", "/\" or "\"
        // fail, because browsers may read those as a different host.
        return !url.StartsWith("//") && !url.StartsWith("/\\") && !url.StartsWith("\\");
    }

    /// <summary>
    /// 某些字符替换
    /// </summary>
    /// <param name="inputstring">字符</param>
    /// <param name="maxlength">长度</param>
    /// <returns></returns>
    private string ClearInputString(string inputstring, int maxlength)
    {
        // Removes every space (not only at the ends), double quote, angle bracket and single quote
        // after trimming and truncating. Example: " a b\"<c>'d " becomes "abcd". Null or empty
        // input yields "".
        StringBuilder retvalue = new StringBuilder();
        if (inputstring != null && inputstring != System.String.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retvalue.Append("");
                        break;
                    case '\"':
                        retvalue.Append("");
                        break;
                    case '>':
                        retvalue.Append("");
                        break;
                    case '<':
                        retvalue.Append("");
                        break;
                    default:
                        retvalue.Append(inputstring[i]);
                        break;
                }
            }
            retvalue.Replace("'", "");
        }

        return retvalue.ToString();
    }

    /// <summary>
    /// 添加bbs
    /// </summary>
    /// <param name="username"></param>
    /// <param name="pass"></param>
    /// <returns></returns>
    private int insert_NTbbs(string username, string pass, string vipemail)
    {
        // Creates a forum account with fixed defaults (group 10, the client's IP, the lowercased
        // password hash), adds its userfields row and updates the statistics, then signs the user
        // in through writecookie. Returns 1 on success; on error the message is written and the
        // response ends.
        int backValue;
        try
        {
            YX_sql Yx_sqlconn = new YX_sql();
            Yx_sqlconn.Open();
            string userip = "";
            string tablePrefix = BaseConfigs.GetTablePrefix;
            userip = Request.ServerVariables["REMOTE_ADDR"];
            //添加user 
            string users = "insert into " + tablePrefix + "users (username,password,groupid,regip,oltime,email,sigstatus,pmsound,showemail,newsletter,newpm,newpmcount,onlinestate) values (@username,@password,@groupid,@regip,@oltime,@email,@sigstatus,@pmsound,@showemail,@newsletter,@newpm,@newpmcount,@onlinestate)";

            SqlCommand users_com = new SqlCommand(users, Yx_sqlconn.con);
            users_com.Parameters.Add(new SqlParameter("@username", SqlDbType.VarChar, 50));
            users_com.Parameters.Add(new SqlParameter("@password", SqlDbType.VarChar, 50));
            users_com.Parameters.Add(new SqlParameter("@groupid", SqlDbType.Int));
            users_com.Parameters.Add(new SqlParameter("@regip", SqlDbType.VarChar, 50));
            users_com.Parameters.Add(new SqlParameter("@oltime", SqlDbType.Int));
            users_com.Parameters.Add(new SqlParameter("@email", SqlDbType.VarChar, 50));
            users_com.Parameters.Add(new SqlParameter("@sigstatus", SqlDbType.Int));
            users_com.Parameters.Add(new SqlParameter("@pmsound", SqlDbType.VarChar, 50));
            users_com.Parameters.Add(new SqlParameter("@showemail", SqlDbType.Int));
            users_com.Parameters.Add(new SqlParameter("@newsletter", SqlDbType.Int));
            users_com.Parameters.Add(new SqlParameter("@newpm", SqlDbType.Int));
            users_com.Parameters.Add(new SqlParameter("@newpmcount", SqlDbType.Int));
            users_com.Parameters.Add(new SqlParameter("@onlinestate", SqlDbType.Int));

            users_com.Parameters["@username"].Value = username;
            // The hash comes from YX_UserInfo in uppercase hex and is stored lowercased for the
            // forum.
            users_com.Parameters["@password"].Value = pass.ToLower().ToString();
            users_com.Parameters["@groupid"].Value = 10;
            users_com.Parameters["@regip"].Value = userip;
            users_com.Parameters["@oltime"].Value = 3;
            users_com.Parameters["@email"].Value = vipemail;
            users_com.Parameters["@sigstatus"].Value = 1;
            users_com.Parameters["@pmsound"].Value = 1;
            users_com.Parameters["@showemail"].Value = 1;
            users_com.Parameters["@newsletter"].Value = 1;
            users_com.Parameters["@newpm"].Value = 0;
            users_com.Parameters["@newpmcount"].Value = 1;
            users_com.Parameters["@onlinestate"].Value = 1;
            users_com.ExecuteNonQuery();
            Yx_sqlconn.Open();
            // The new uid is found by name right after the insert, so it assumes that only one
            // forum user has this name.
            int userid = Yx_sqlconn.YX_Execint("select uid from " + tablePrefix + "users where username='" + username.Replace("'", "''") + "'");
            Yx_sqlconn.Open();
            string sql_1 = "insert into dnt_userfields(uid) values(" + userid + ")";
            Yx_sqlconn.YX_ExecSql(sql_1);
            Yx_sqlconn.Open();
            // The UPDATE has no WHERE clause, so it changes every row of the statistics table; the
            // highest-online values are set to 2 and the current time.
            string sql2 = "update " + tablePrefix + "statistics set totalusers=totalusers+1,lastusername='" + username.Replace("'", "''") + "',lastuserid=" + userid + ",highestonlineusercount=2,highestonlineusertime='" + DateTime.Now + "'";
            Yx_sqlconn.YX_ExecSql(sql2);
            Yx_sqlconn.Close();
            writecookie();
            backValue = 1;
        }
        catch (Exception erro)
        {
            Response.Write(erro.Message + "ss");
            Response.End();
            backValue = -1;
        }
        return backValue;
    }
    /// <summary>
    /// 更新用户信息 
    /// </summary>
    /// <param name="nums"></param>
    /// <param name="loginTime"></param>
    /// <param name="userno"></param>
    private void UpdateUser(int nums, string loginTime, string userno)
    {
        // Uses a separate connection, opened and closed here, so it can run while the caller's
        // reader is still open.
        YX_sql Yx = new YX_sql();
        Yx.Open();
        string strUpdate = "UPDATE YX_UserInfo SET YX_LoginNum=@YX_LoginNum,YX_LoginTime=@YX_LoginTime where YX_UserID=@YX_UserID";
        SqlCommand command3 = new SqlCommand(strUpdate, Yx.con);
        command3.Parameters.AddWithValue("@YX_LoginNum", nums);
        // loginTime arrives as DateTime.Now.ToString(), so the stored text follows the server's
        // culture format.
        command3.Parameters.AddWithValue("@YX_LoginTime", loginTime);
        command3.Parameters.AddWithValue("@YX_UserID", userno);
        command3.ExecuteNonQuery();
        Yx.Close();
    }
    protected void vipManagedesk_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/VipUser/Managevip_index.aspx");
    }
    protected void vipcenter_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/VipUser/Managevip_index.aspx");
    }
    protected void vipout_Click(object sender, EventArgs e)
    {
        //清楚CMS的cooike
        HttpCookie myCok = new HttpCookie(ProductCMS.GetCookieName());
        // The new cookie starts empty, so these Remove calls change nothing; the logout comes from
        // expiring a cookie with the same name.
        myCok.Values.Remove("CH_username");
        myCok.Values.Remove("CH_userid");
        myCok.Values.Remove("CH_userrank");
        System.DateTime myDate = DateTime.Now;
        Response.Cookies.Add(myCok);
        // Expires is set after Add but still takes effect, because the collection holds this same
        // object until the headers are written.
        myCok.Expires = myDate;

        Response.Redirect("~/Default.aspx");

    }
    protected void goout_Click(object sender, EventArgs e)
    {
        //清楚买家的cooike
        HttpCookie myCok = new HttpCookie("#ChangeUser#");
        myCok.Values.Remove("CH_username");
        myCok.Values.Remove("CH_userid");
        myCok.Values.Remove("CH_userrank");
        System.DateTime myDate = DateTime.Now;
        Response.Cookies.Add(myCok);
        myCok.Expires = myDate;

        Response.Redirect("~/Default.aspx");

    }
    /// <summary>
    /// 判断域名输入是否合法
    /// </summary>
    /// <param name="host"></param>
    /// <returns></returns>
    public static bool IsValidDomain(string host)
    {
        Regex r = new Regex(@"^\d+$");//只有数字
        if (host.IndexOf(".") == -1) //没有找到.
        {
            return false;
        }
        return !r.IsMatch(host.Replace(".", String.Empty));
    }
    /// <summary>
    /// 写入cookie 
    /// </summary>
    public void writecookie()
    {
        //读取配置及绑定控件
        GeneralConfigInfo mygConfig = GeneralConfigs.GetConfig();
        // Checks the forum password using the request values DNTRequest returns for the login
        // field names. A result of -1 means failure.
        int userid = 0;

        //最新用户登录验证方式
        userid = Users.CheckPassword(DNTRequest.GetString("Yx_vipName"), DNTRequest.GetString("Yx_vipPassword"), true);


        //登录成功
        if (userid != -1)
        {
            //获得用户的会员组信息
            ShortUserInfo userinfo = Users.GetShortUserInfo(userid);
            // Group 8 members never receive a forum cookie: they return early when Regverify is 2
            // and otherwise reach the end without doing anything.
            if (userinfo.Groupid == 8)
            {

                //要求邮箱验证或者管理员验证通过后才可以登录
                if (mygConfig.Regverify == 2)
                {
                    return;
                }
            }
            else
            {
                //清楚错误登录记录
                LoginLogs.DeleteLoginLog(DNTRequest.GetIP());
                //更新积分
                UserCredits.UpdateUserCredits(userid);
                //写入cookie
                ForumUtils.WriteUserCookie(userid, 0, mygConfig.Passwordkey);

                // Marks the user as online with the login action, using the configured online
                // timeout.
                OnlineUsers.UpdateAction(userid, UserAction.Login.ActionID, 0, mygConfig.Onlinetimeout);
                Users.UpdateUserLastvisit(userid, DNTRequest.GetIP());
                return;
            }

        }
        else
        {
            //记录错误登录记录
            int num = LoginLogs.UpdateLoginLog(DNTRequest.GetIP(), true);
        }

    }
}
