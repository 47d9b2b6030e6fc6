using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; 
using System.Text;
using DrabeTra;
using RALTAFEN.ProductPages;
//允许修改密码

public partial class VipUser_FindPass2 : System.Web.UI.Page
{
    /// <summary>
    /// Exsql is opened and closed only inside OkPass; the template render in Page_Load does not use
    /// it.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A request with Action=Ok saves the new password. Response.End then ends the response, so
        // the template below is never written for that request.
        if (Request["Action"] == "Ok")
        {
            OkPass();
            Response.End();
        }
        string Pagestr = "";
        StringBuilder builder = new StringBuilder();
        DrabeTra_CMS chope = new DrabeTra_CMS();
        Pagestr = chope.GetMob("Yx_FindPass2", chope.TemplateID());
        Pagestr = chope.GetUserTag(Pagestr);
        Pagestr = chope.ReplaceHtmlTag(Pagestr);
        Pagestr = chope.GetStaticTag(Pagestr);
        Pagestr = chope.GetStaticTag(Pagestr);
        builder.Append(Pagestr);
        builder.Replace("{$Hope_Skin$}", chope.SitSkinName().ToString());
        Pagestr = chope.ReplaceHtmlTag(Pagestr);
        Response.Write(builder.ToString());
       

    }    
    private void OkPass()
    {
        // Session tempuser names the account to update. Without it no row is touched and the user
        // is sent back to the question page.
        if (Session["tempuser"] == null)
        {
            DrabeTra_fc.Show_Msg("请先回答密码提示问题", "Yx_FindPass.aspx");
            return;
        }
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }


        // pass1 must be posted, because its Length is read first. That length is also passed as
        // maxlength, so no truncation happens; only the stripping in ClearInputString applies. The
        // result goes through newstr and is stored as an MD5 hex string.
        string passWord = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(ClearInputString(Request["pass1"], Request["pass1"].Length)), "md5");


        string strSql;
        strSql = "UPDATE YX_UserInfo SET YX_UserPassWd=@YX_UserPassWd WHERE YX_User=@YX_User";
        SqlCommand sqlCom;
        sqlCom = new SqlCommand(strSql, Exsql.con);
        sqlCom.Parameters.AddWithValue("@YX_UserPassWd", passWord);
        sqlCom.Parameters.AddWithValue("@YX_User", Session["tempuser"].ToString());
        try
        {
            sqlCom.ExecuteNonQuery();
            DrabeTra_fc.Show_Msg("修改成功，返回登录", "../Yx_VipLogin.aspx");
        }
        catch (Exception ex)
        {
            Response.Write("修改密码时出错！<br>" + ex.Message);

        }
        finally
        {
            // This runs in finally, so a session allows one reset attempt whether the update
            // succeeds or throws.
            Session["tempuser"] = null;
            Exsql.Close();
        }


    }
    /// <summary>
    /// Trims the input, cuts it to maxlength, then drops spaces, double quotes, &lt; and &gt;, and
    /// finally single quotes. Null or empty input gives an empty string. Example: ' a"b&lt;c ' with
    /// maxlength 10 becomes 'abc'.
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();
        if (inputstring != null && inputstring != string.Empty)
        {
            inputstring = inputstring.Trim();
            // The length check runs after Trim, so maxlength counts only the trimmed characters.
            if (inputstring.Length > maxlength) inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");
                        continue;
                    case '\"':
                        retVal.Append("");
                        continue;
                    case '>':
                        retVal.Append("");
                        continue;
                    case '<':
                        retVal.Append("");
                        continue;
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }
            }
            // Single quotes are removed after the loop, so they never count as dropped characters
            // inside the switch.
            retVal.Replace("'", "");
        }
        return retVal.ToString();
    }    
}
