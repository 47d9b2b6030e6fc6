/*
 * Admin login page. A request with Flag=Login first checks the submitted code against
 * Session["CheckCode"] and clears that code. Only on a match does it look for an unfrozen
 * YX_Manage row with the user name and the MD5 hash of the password. A miss is logged to
 * YX_LoginInfo with success 0. A hit sets the adminlogin cookie, and Exec_Ok then logs the
 * success, increments the login count and redirects to YX_AdminWeb.aspx.
 */
using System;

using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using DrabeTra;

public partial class Admin_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setting the expiry in the past and sending no-cache keep the login page from being
        // served from a cache.
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

        if (Request["Flag"] != null)
        {
            // A login is attempted whenever CompareTo does not return -1; "Login" itself compares
            // as 0.
            if (Request["Flag"].CompareTo("Login") != -1)
            {
                Check_Login(Request["username"], Request["password"], Request["code1"]);
            }
        }
    }
    protected void Check_Login(string username, string password, string code)
    {
        DrabeTra_fc.check_str(username);
        DrabeTra_fc.check_str(password);

        int Flag = 0;

        // A missing session code is treated like a wrong one: Flag stays 0 and no database lookup
        // happens.
        if (Session["CheckCode"] != null)
        {
            if (code != Session["CheckCode"].ToString())
            {
                DrabeTra_fc.Show_Msg("验证码不正确！");
            }
            else
            {
                Flag = 1;//如果验证码正确则置Flag为1
            }
        }
        else
        {
            DrabeTra_fc.Show_Msg("验证码不正确！");
        }
        // Clearing the code after every attempt makes each code good for a single try.
        Session["CheckCode"] = null;

        if (Flag == 1)//验证码正确
        {
            YX_sql Exsql = new YX_sql();
            string Exstr = null;
            Exsql.Open();

            string P_user = DrabeTra_fc.newstr(username);
            // Stored YX_Pwd values must equal the uppercase hex MD5 of newstr's output, so
            // changing newstr or the hash type stops existing passwords from matching.
            string P_Pwd = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(password), "md5");
            // YX_Stat=0 admits only accounts not frozen by YX_Setstat, which sets the column to 1
            // to freeze an account.
            Exstr = "select * from YX_Manage where YX_AdminUser=@YX_AdminUser and YX_Pwd=@YX_Pwd and YX_Stat=0";
            SqlCommand Execom = new SqlCommand(Exstr, Exsql.con);
            Execom.Parameters.Add(new SqlParameter("@YX_AdminUser", SqlDbType.VarChar, 15));
            Execom.Parameters["@YX_AdminUser"].Value = P_user;
            Execom.Parameters.Add(new SqlParameter("@YX_Pwd", SqlDbType.VarChar, 50));
            Execom.Parameters["@YX_Pwd"].Value = P_Pwd;

            SqlDataAdapter Exsda = new SqlDataAdapter(Execom);
            DataSet Exds = new DataSet();
            Exsda.Fill(Exds, "tb1");
            DataTable Extable = Exds.Tables["tb1"];
            int num = 0;
            try
            {
                if (Extable.Rows.Count <= 0)
                {
                    // Failed attempts record the submitted name, a masked password, the time and
                    // the client address, with success flag 0.
                    Exstr = "insert into YX_LoginInfo (YX_AdminUser,YX_Pwd,YX_LoginTime,YX_LoginIP,YX_LoginSuccess) values (@YX_AdminUser,'******',@YX_LoginTime,@YX_LoginIP,0)";
                    SqlCommand Logcom = new SqlCommand(Exstr, Exsql.con);
                    Logcom.Parameters.AddWithValue("@YX_AdminUser", (object)P_user ?? DBNull.Value);
                    Logcom.Parameters.AddWithValue("@YX_LoginTime", DateTime.Now.ToString());
                    Logcom.Parameters.AddWithValue("@YX_LoginIP", (object)Request.UserHostAddress ?? DBNull.Value);
                    Logcom.ExecuteNonQuery();
                    // Response.End stops the request here, and the finally block below still
                    // closes the connection.
                    DrabeTra_fc.Show_Msg("登录用户名密码不正确!"); Response.End();
                }
                else
                {

                    DataRow Exr = Extable.Rows[0];
                    num = 1;
               
                    HttpCookie admin_cookies = new HttpCookie("adminlogin");
                    // The cookie holds the user name encrypted by ProductCMS.Encrypt and the raw
                    // yx_diction string, which YX_CheckLogin splits into per-column permissions.
                    // The cookie expires one hour after login.
                    admin_cookies.Values.Add("yx_admin", RALTAFEN.ProductPages.ProductCMS.Encrypt(Exr["yx_adminuser"].ToString()));
                    admin_cookies.Values.Add("yx_diction", Exr["yx_diction"].ToString());
                    admin_cookies.Expires = DateTime.Now.AddHours(1);

                    admin_cookies.HttpOnly = false;
                    Response.AppendCookie(admin_cookies);
                }

                // num becomes 1 only when a matching row was found, so Exec_Ok runs only for an
                // active account with the right password.
                if (num == 1)
                    Exec_Ok(username);
                else
                {
                    DrabeTra_fc.Show_Msg("登录用户名密码不正确!");
                }
            }
            catch (Exception ex)
            { }
            finally
            {
                Exsql.Close();
            }
        }
    }
    /// <summary>
    /// Records a successful login for name, adds one to YX_Num, stamps YX_LoginTime on the matching
    /// YX_Manage row and sends the browser to the admin home page. It uses its own YX_sql
    /// connection, separate from the one Check_Login closes in its finally block.
    /// </summary>
    private void Exec_Ok(string name)
    {
        YX_sql Exsql = new YX_sql();
        string Exstr = null;
        Exsql.Open();
        Exstr = "insert into YX_LoginInfo (YX_AdminUser,YX_Pwd,YX_LoginTime,YX_LoginIP,YX_LoginSuccess) values (@YX_AdminUser,'******',@YX_LoginTime,@YX_LoginIP,1)";
        SqlCommand Logcom = new SqlCommand(Exstr, Exsql.con);
        Logcom.Parameters.AddWithValue("@YX_AdminUser", (object)name ?? DBNull.Value);
        Logcom.Parameters.AddWithValue("@YX_LoginTime", DateTime.Now.ToString());
        Logcom.Parameters.AddWithValue("@YX_LoginIP", (object)Request.UserHostAddress ?? DBNull.Value);
        Logcom.ExecuteNonQuery();
        Exstr = "update YX_Manage set YX_Num=YX_Num+1,YX_LoginTime=@YX_LoginTime where YX_AdminUser=@YX_AdminUser";
        SqlCommand Updcom = new SqlCommand(Exstr, Exsql.con);
        Updcom.Parameters.AddWithValue("@YX_LoginTime", DateTime.Now.ToString());
        Updcom.Parameters.AddWithValue("@YX_AdminUser", (object)name ?? DBNull.Value);
        Updcom.ExecuteNonQuery();

        // The check code is cleared again so the session cannot reuse it after a successful login.
        Session["CheckCode"] = null;
        Exsql.Close();
        Response.Redirect("YX_AdminWeb.aspx"); //跳转到后台首页
        Response.End();
    }
}
