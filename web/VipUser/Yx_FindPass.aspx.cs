/*
 * First step of password recovery. Every request renders the "Yx_FindPass" template through the
 * CMS tag passes. When the request carries Action=Submit, FindPass first looks for a YX_UserInfo
 * row matching the account, the hint question and the answer. On a match it stores the account in
 * Session["tempuser"] and redirects to FindPass2.aspx. Button1_Click only checks the question
 * field, using the ClearInputString filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
using System.Text;
using RALTAFEN.ProductPages;

public partial class VipUser_Yx_FindPass : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {


        if (Request["Action"] == "Submit")
        {
            // Response.Redirect inside FindPass ends the request on a match, so the template below
            // is written only when there is no match.
            FindPass();
            
        }
        string Html = "";
        StringBuilder sb = new StringBuilder();
        DrabeTra_CMS cms = new DrabeTra_CMS();
        Html = cms.GetAllTag("Yx_FindPass");//读取模板
        Html = cms.GetUserTag(Html);//替换用户自定义标签

        Html = cms.ReplaceHtmlTag(Html);//替换通用标签


        Html = cms.GetStaticTag(Html);
        Html = cms.GetStaticTag(Html);//二次替换标签


        sb.Append(Html);//生成最终HTML
        sb.Replace("{$Hope_Skin$}", cms.SitSkinName());//站点皮肤

        Html = cms.ReplaceHtmlTag(Html);//3次替换标签
        Response.Write(sb.ToString());
    }


    protected void Button1_Click(object sender, EventArgs e)
    {
        


        if (ClearInputString(Request["question"],Request["question"].Length) == null)
        {
            Response.Write("<script>alert('请输入找回密码的提示问题！');history.back(-1);</script>");
            Response.End();
        }
    }

    //过滤字符串
    private string ClearInputString(string inputstring, int maxlength)
    {
        // Trims, cuts to maxlength, drops double quotes, angle brackets and spaces, then removes
        // single quotes; null or empty input gives an empty string. Example: " a <b>'c' " trims to
        // "a <b>'c'", loses the space and brackets to give "ab'c'", then loses the quotes to give
        // "abc".
        StringBuilder retval = new StringBuilder();
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            // The length check runs after trimming, so maxlength limits the trimmed text.
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);

            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        retval.Append("");
                        break;
                    case '>':
                        retval.Append("");
                        break;
                    case '<':
                        retval.Append("");
                        break;
                    // Only the plain space character is dropped; tabs and other whitespace inside
                    // the text pass through.
                    case ' ':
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

    private void FindPass()
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败!<br>"+ex.Message);
        }


        if (Request["vipuser"] == "")
        {
            DrabeTra_fc.Show_Msg("帐号不能为空");
        }
     

             // All three values must match the same row, and they are sent as parameters rather
             // than pasted into the SQL text.
             string strcomm = "SELECT * FROM YX_UserInfo WHERE YX_User=@YX_User and YX_UserPwdQuestion=@YX_UserPwdQuestion and YX_UserAnswer=@YX_UserAnswer";//生成最终Sql
       
        SqlDataReader sdr = null;

        SqlCommand somd = new SqlCommand(strcomm, Exsql.con);

        // The sizes 50, 100 and 100 set the VarChar lengths of the account, question and answer
        // parameters.
        somd.Parameters.Add(new SqlParameter("@YX_User", System.Data.SqlDbType.VarChar, 50));
        somd.Parameters.Add(new SqlParameter("@YX_UserPwdQuestion", System.Data.SqlDbType.VarChar, 100));
        somd.Parameters.Add(new SqlParameter("@YX_UserAnswer", System.Data.SqlDbType.VarChar, 100));


        somd.Parameters[0].Value = Request["vipuser"];
        somd.Parameters[1].Value = Request["question"];
        somd.Parameters[2].Value = Request["Daan"];



        try
        {
            // CommandBehavior.CloseConnection makes closing sdr also close Exsql.con.
            sdr = somd.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ex)
        {
            Response.Write("查询用户信息时出错！<br>"+ex.Message);
        }
        if (sdr.Read())
        {
            // The matched account name is kept in the session for the next step, FindPass2.aspx,
            // which is reached through the redirect that follows.
            Session["tempuser"] = sdr["YX_User"].ToString();
            Response.Redirect("FindPass2.aspx");
        }
        else
        {


            DrabeTra_fc.Show_Msg("帐号错误或提示问题不对，请仔细填写");
        }
        sdr.Close();
    }
}
