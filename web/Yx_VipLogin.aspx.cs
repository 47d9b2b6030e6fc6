using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;
using RALTAFEN.Pages;

public partial class Yx_VipLogin : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The referrer is recorded only on the first GET, and only when regdir is absent.
        if (!IsPostBack)
        {
           
            if (Request.UrlReferrer != null && Request["regdir"]==null) //记录当前登录的页面来源
            {
                // The url cookie holds the page the visitor came from. It is a session cookie with
                // no expiry set.
                if (Request.Cookies["url"] == null)
                {
                    HttpCookie cookie = new HttpCookie("url", Request.UrlReferrer.ToString());
                    Response.AppendCookie(cookie);
                }
                else 
                {
                    // Response.Cookies creates the response cookie when it is missing, so this
                    // overwrites the earlier value.
                    Response.Cookies["url"].Value = Request.UrlReferrer.ToString();//如果原来有，再重写
                }
            }
              
        }
        string result = "";
        StringBuilder htmbulider = new StringBuilder();
        DrabeTra_CMS cms = new DrabeTra_CMS();
        ArticleCMS cmstag = new ArticleCMS(); 
        result = cms.GetAllTag("VipLogin");
        result = cmstag.GetUserTag(result);
        result = cmstag.ReplaceHtmlTag(result);
        result = cms.GetUserTag(result);
        result = cms.ReplaceHtmlTag(result);
        result = cms.GetStaticTag(result);
        htmbulider.Append(result);
        // The shared placeholders are emptied, and the page title gets the "会员登录-" prefix.
        htmbulider.Replace("{$Hope_Context$}", "");
        htmbulider.Replace("{$Hope_Brand$}", "");
        htmbulider.Replace("{$Hope_Type$}", "会员登录-");
        htmbulider.Replace("{$Hope_Skin$}",cms.SitSkinName());
        Response.Write(htmbulider.ToString());

         
    }


    /// <summary>
    /// Stores a user's login count and last login time. A null loginTime or userno is sent as
    /// DBNull, so the parameter is still supplied.
    /// </summary>
    private void UpdateUser(int nums, string loginTime,string userno)
    {
        Exsql.Open();
        string sql = "UPDATE YX_UserInfo SET YX_LoginNum=@nums,YX_LoginTime=@loginTime where YX_UserID=@userno";
        SqlCommand sqlcom = new SqlCommand(sql, Exsql.con);
        sqlcom.Parameters.AddWithValue("@nums", nums);
        sqlcom.Parameters.AddWithValue("@loginTime", (object)loginTime ?? DBNull.Value);
        sqlcom.Parameters.AddWithValue("@userno", (object)userno ?? DBNull.Value);
        sqlcom.ExecuteNonQuery();
        Exsql.Close();
    }
}
