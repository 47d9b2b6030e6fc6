/*
 * Writes the login status fragment. It picks the logged-out or logged-in CMS module for the active
 * template by whether the login cookie exists, expands user, HTML and static tags, and inserts the
 * skin name. When a user is logged in it also inserts the decrypted user name, then writes
 * everything inside a div. The click handlers send users to the member area, or log them out and
 * return them to the home page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
using System.Text;

using RALTAFEN.Pages;
using RALTAFEN.ProductPages;

public partial class Login_Stat : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_CMS CMSclass = new DrabeTra_CMS();
        YX_sql exsql = new YX_sql();

        string strSql = "";
        string strxx = "";
        string strMsg = "";
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)
        {
            // The module name column holds the literal placeholder text, and the template ID
            // limits the lookup to the active template.
            strSql = "select YX_ModCMSCode from YX_ModCms where YX_TemplateType=" + CMSclass.TemplateID() + " and YX_ModCMSName='{$Hope_Login$}'";
        }
        else
        {
            strSql = "select YX_ModCMSCode from YX_ModCms where YX_TemplateType=" + CMSclass.TemplateID() + " and YX_ModCMSName='{$Hope_LoginOk$}'";
        }
        SqlDataReader reader = exsql.Re_dr(strSql);
        // Only the first matching row is used; with no match strxx stays empty, so an empty string
        // goes through tag expansion.
        if (reader.Read())
        {
            strxx = reader[0].ToString();
        }
        reader.Close();
        strMsg += strxx;
        strMsg = CMSclass.GetUserTag(strMsg);
        strMsg = CMSclass.ReplaceHtmlTag(strMsg);
        strMsg = CMSclass.GetStaticTag(strMsg);
        strMsg = strMsg.Replace("{$Hope_Skin$}", CMSclass.SitSkinName());
        if (Request.Cookies[ProductCMS.GetCookieName()] != null)
        {
            // The cookie's CH_username value is stored encrypted and must be decrypted before it
            // replaces the placeholder.
            strMsg = strMsg.Replace("{$Hope_SiteUser$}", ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"].ToString()));

        }
        Response.Write("<div style='float=right;'>" + strMsg + "</div>");
    }

    private void Cookies(string name, string value)
    {
        HttpCookie tempck = new HttpCookie(name);
        tempck.Value = value;
        HttpContext.Current.Response.Cookies.Add(tempck);
    }
    #region 检测特殊字符
    /// <summary>
    /// Trims the input, cuts it to maxlength characters, then drops spaces, double quotes and angle
    /// brackets, and finally single quotes; null or empty input returns "". Example: "  a
    /// &lt;b&gt;'c' " trims to "a &lt;b&gt;'c'", the loop gives "ab'c'", and the quote pass gives
    /// "abc". Truncation runs before removal, so the result can be shorter than maxlength.
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retval = new StringBuilder();
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retval.Append("");
                        break;
                    case '"':
                        retval.Append("");
                        break;
                    case '>':
                        retval.Append("");
                        break;
                    case '<':
                        retval.Append("");
                        break;
                    default:
                        retval.Append(inputstring[i]);
                        break;
                }
            }
            retval.Replace("'", "");
        }
        return retval.ToString();
    }
    #endregion
    #region 更新用户有关数据
    /// <summary>
    /// Sets a user's login count and login time through a parameterized command; a null loginTime
    /// or userno is sent as database NULL.
    /// </summary>
    private void UpdateUser(int nums, string loginTime, string userno)
    {
        YX_sql sql = new YX_sql();
        sql.Open();
        string sqlstr = "UPDATE YX_UserInfo SET YX_LoginNum=@nums,YX_LoginTime=@loginTime where YX_UserID=@userno";
        SqlCommand objCommand = new SqlCommand(sqlstr, sql.con);
        objCommand.Parameters.AddWithValue("@nums", nums);
        objCommand.Parameters.AddWithValue("@loginTime", (object)loginTime ?? DBNull.Value);
        objCommand.Parameters.AddWithValue("@userno", (object)userno ?? DBNull.Value);
        objCommand.ExecuteNonQuery();
        sql.Close();
    }
    #endregion

    protected void vipManagedesk_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/VipUser/Managevip_index.aspx");
    }
    protected void vipcenter_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/VipUser/Managevip_index.aspx");
    }
    /// <summary>
    /// Both logout handlers clear the login through ProductCMS.LoginOut and redirect to the home
    /// page.
    /// </summary>
    protected void vipout_Click(object sender, EventArgs e)
    {
        ProductCMS.LoginOut();
        Response.Redirect("~/Default.aspx");
    }
    protected void goout_Click(object sender, EventArgs e)
    {
        ProductCMS.LoginOut();
        Response.Redirect("~/Default.aspx");
    }
}
