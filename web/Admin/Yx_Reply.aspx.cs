/*
 * Shows one product review with its current reply in an edit form and saves a submitted reply.
 * Page_Load reads the review ID from the request and the list position from b. It renders the form
 * through BindData and, when the post carries both reply and replycontent, passes the filtered
 * text from ClearInputString to UpdateReply. Without an ID the request is sent back to the review
 * list.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_Yx_Reply : System.Web.UI.Page
{
   /// <summary>
   /// Shared by BindData and UpdateReply; each opens it itself and closes it before returning.
   /// </summary>
   private YX_sql exsql=new YX_sql();
   /// <summary>
   /// Page size of the review list and the default for b, so the back link defaults to a=0&amp;b=9.
   /// </summary>
   public int pernum=9;
   /// <summary>
   /// Read while the page object is constructed; Request["id"] also searches form fields, which is
   /// how the hidden id input is found after the form's action=? drops the query string.
   /// </summary>
   public string idno=HttpContext.Current.Request["id"];
    protected void Page_Load(object sender, EventArgs e)
    {
        int bno=pernum;
        if(Request.QueryString["b"]!=null)
        {
        // Convert.ToInt32 throws on a non-numeric b; on a post back b is absent, so bno falls back
        // to pernum.
        bno=Convert.ToInt32(Request.QueryString["b"].ToString());
        
        }

        if(idno!=null)
        {
            // The form is written before the update runs, so it shows the reply stored before this
            // post; UpdateReply then ends the response with a script that goes back.
            BindData(idno.ToString(),bno);
            if(Request.Form["reply"]!=null&&Request["replycontent"]!=null)
            {
                // maxlength is the input's own length, so the trimmed text is never cut; only the
                // character filter has an effect.
                UpdateReply(idno.ToString(), ClearInputString(Request["replycontent"].ToString(), Request["replycontent"].ToString().Length));
            }             
        }
        else
        {
        Response.Redirect("Yx_Pinglun.aspx");
        }
    }
    //绑定数据
    private void BindData(string id,int bno)
    {
        string sTitle="<link href='images/style.CSS' rel='stylesheet' type='text/css'><table border=0 cellpadding=0 cellspacing=0 width=100% ><tr><td height=30 bgcolor=#006600> <b><font style='font-size:14px;' color=white>&nbsp;商品评论管理：</font></b> </td></tr><tr><td height=20> </td></tr></table>";
        try
        {
            exsql.Open();
        }
        catch(Exception ex)
        {
        // Execution continues after a failed open; ExecuteReader then throws on the closed
        // connection and its catch writes a second message.
        Response.Write("数据库连接失败！"+ex.Message);
        }
        string sql="SELECT * FROM Yx_PingLun WHERE YX_ID=@id";
        SqlDataReader dr=null;
        SqlCommand cmd=new SqlCommand(sql,exsql.con);
        cmd.Parameters.AddWithValue("@id", id);
        try
        {
            dr=cmd.ExecuteReader();
            // When no row matches, only the header table is written.
            if(dr.Read())
            {
                // The back link rebuilds the list position as a = bno - pernum and b = bno, so
                // b=18 gives a=9&b=18.
                sTitle+="<form name=formreply method=post action=?><table border=0 align=center cellpadding=0 cellspacing=0 bgcolor=aliceblue><tr><td width=100 height=25   bgcolor=whitesmoke>&nbsp;&nbsp;商品名称：<input type=hidden name=id value=\""+HttpUtility.HtmlAttributeEncode(idno.ToString())+"\"></td><td width=400 style='word-break:break-all' bgcolor=whitesmoke><font color=red>"+HttpUtility.HtmlEncode(dr["Yx_ProName"].ToString())+"</font></td></tr><tr><td height=25>&nbsp;&nbsp;评论内容：</td><td style='word-break:break-all' width=400>"+HttpUtility.HtmlEncode(dr["Yx_Content"].ToString())+"</td></tr><tr><td>&nbsp;&nbsp;回复内容：</td><td><textarea name='replycontent' cols='68' rows='8'>"+HttpUtility.HtmlEncode(dr["Yx_Reply"].ToString())+"</textarea></td></tr><tr><td colspan=2 align=center><input type=submit value=回复 name=reply>&nbsp;&nbsp;&nbsp;&nbsp;<a href='Yx_Pinglun.aspx?a="+(bno-pernum)+"&b="+(bno)+"'>返回评论列表</a></td></tr></table></form>";
               
            }
            
        }
        catch(Exception ex)
        {
        Response.Write("查询具体产品评论时出错！"+ex.Message);
        }
        if(dr!=null)
        {
            // The reader is closed before the connection it reads from.
            dr.Close();
        }
        exsql.Close();//关闭数据库
        Response.Write(sTitle);
    }
    private void UpdateReply(string id,string replycontent)
    {
        try
        {
            exsql.Open();
        }
        catch(Exception ex)
        {
       Response.Write("数据库连接失败！"+ex.Message); 
        }
        string sql="UPDATE Yx_PingLun SET Yx_Reply=@reply WHERE YX_ID=@id";
        SqlCommand cmd=new SqlCommand(sql,exsql.con);
        cmd.Parameters.AddWithValue("@reply", replycontent);
        cmd.Parameters.AddWithValue("@id", id);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch(Exception ex)
        {
        Response.Write("修改回复信息时出错！"+ex.Message);
        // The finally block still closes the connection before this return completes.
        return;
        }
        finally
        {
            exsql.Close();
        }
        Response.Write("<script>alert('回复成功!');history.back(-1);</script>");
        // Response.End stops the rest of the page, so nothing is written after the script.
        Response.End();
    }
    /// <summary>
    /// Returns an empty string for null or empty input. Otherwise it trims, truncates to maxlength,
    /// drops every ASCII space, double quote, &lt; and &gt;, then removes every single quote. For
    /// example "a &lt;b&gt; 'c'" becomes "abc"; tabs and line breaks are kept.
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)//清查输入信息是否安全
    {
        StringBuilder retVal = new StringBuilder();

        // Verify that the inputString parameter is supplied.
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();

            // Verify that the inputString parameter length does not exceed allowable limit.
            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }

            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");
                        break;
                    case (char)34:// "
                        retVal.Append("");
                        break;
                    case '>':// char 62
                        retVal.Append("");
                        break;
                    case '<':// char 60
                        retVal.Append("");
                        break;
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }
            }

            // Single quotes are stripped in one pass over the built text after the loop, not as a
            // case in the switch.
            retVal.Replace("'", "");
        }

        return retVal.ToString();
    }
}
