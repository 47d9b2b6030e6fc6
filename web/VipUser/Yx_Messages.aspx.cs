/*
 * Lists the messages the logged-in member has sent and deletes one on request. Page_Load requires
 * Session["userid"]. When the query string holds a YX_MID that RteNum accepts, it calls Del, which
 * removes that message only if its Yx_SendID matches the member and then redirects back here.
 * Otherwise it renders the "Yx_Messages" template and fills {$Hope_MessagesBind$} with the table
 * from MessagesBind, with IsR and StateShow supplying the status cells.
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

public partial class VipUser_Yx_Messages : System.Web.UI.Page
{
    YX_sql Exsql=new YX_sql();
    /// <summary>
    /// Builds a table with a header row and one row per message whose Yx_SendID is
    /// Session["userid"], newest Yx_Time first. Each row links the title to Yx_VipNews.aspx?id= and
    /// has a delete link back to this page with YX_MID, guarded by the client-side isdel() confirm.
    /// </summary>
    protected string MessagesBind()
    {
        StringBuilder sb = new StringBuilder();
        string str = "";
        sb.Append("<table cellspacing='0' cellpadding='3' rules='all' border='0' id='ctl00_ContentPlaceHolder1_Yx_Messages' style='background-color:White;border-color:#CCCCCC;border-width:0px;border-style:None;height:30px;width:600px;border-collapse:collapse;'>");
        sb.Append(@"
		<tr style='color:Gray;background-color:#F4F3EE;border-color:#F4F3EE;border-style:None;font-weight:bold;height:25px;'>
			<th scope='col'>编号</th><th scope='col'>标题</th><th scope='col'>发送时间</th><th scope='col'>是否阅读</th><th scope='col'>是否处理</th><th>删除</th>
		</tr>");
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }


        string strcomm = "SELECT * FROM Yx_Messages WHERE Yx_SendID=@Yx_SendID ORDER BY Yx_Time DESC";
        try
        {
            SqlCommand somd = new SqlCommand(strcomm, Exsql.con);
            // Page_Load calls this only when Session["userid"] is set; a null value would become 0
            // through Convert.ToInt32.
            somd.Parameters.AddWithValue("@Yx_SendID", Convert.ToInt32(Session["userid"]));
            SqlDataReader sdr = somd.ExecuteReader(CommandBehavior.CloseConnection);

            while (sdr.Read())
            {
                // Yx_IsRead and Yx_Hf are read as Int16 for IsR and StateShow. A database null
                // makes Convert throw into the catch below, and the rows already added to str are
                // still written out.
                str += " <tr style='color:#000066;height:20px;'><td align=center>" + sdr["Yx_ID"].ToString() + "</td><td align=center>  <a href='Yx_VipNews.aspx?id=" + sdr["Yx_ID"].ToString() + "'>" + sdr["Yx_Title"].ToString() + "</a>   </td><td align=center> " + sdr["Yx_Time"].ToString() + "</td><td>" + IsR(Convert.ToInt16(sdr["Yx_IsRead"])) + "</td><td align=center>   " + StateShow(Convert.ToInt16(sdr["Yx_Hf"])) + "  </td><td><a href='Yx_Messages.aspx?YX_MID=" + sdr["Yx_ID"].ToString() + "' onclick='return isdel()'> 删除</a></td></tr>";
            }
        }
        catch (Exception ex)
        {
            Response.Write("在线信息绑定时出错！<br>" + ex.Message);
        }
        sb.Append(str);
        sb.Append("</table>");
        
        Exsql.Close();
        return sb.ToString();
    }


    /// <summary>
    /// Maps the handled flag: 0 gives the plain unhandled label, 1 gives the handled label in red,
    /// and any other value gives an empty cell.
    /// </summary>
    public string StateShow(int no)
    {
        string str = "";
        if (no == 0)
        {
            str = "未处理";
        }
        if (no == 1)
        {
            str = "<font color=red>已处理</font>";
        }
        return str;
    }
    /// <summary>
    /// Only 1 counts as read and shows the red label; 0 and every other value show the unread
    /// label.
    /// </summary>
    public string IsR(int num)
    {
        string str="";
        if (num == 1)
        {
            str = "<font color=red>已阅读</font>";
        }
        else
        {
            str = "未阅读";
        }
        return str;

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userid"] != null)
        {

            // When DrabeTra_fc.RteNum accepts YX_MID, the message is deleted. When a YX_MID is
            // present but rejected, an error message is shown instead.
            if (DrabeTra_fc.RteNum(Request.QueryString["YX_MID"]))
            {
                Del();
                DrabeTra_fc.Show_Msg("操作成功", "Yx_Messages.aspx");    
            }
            else if (Request.QueryString["YX_MID"] != null)
            {
                DrabeTra_fc.Show_Msg("非法操作！");
            }



            string Html = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            Html = cms.GetAllTag("Yx_Messages");//读取模板
            Html = cms.GetUserTag(Html);//替换用户自定义标签

            Html = cms.ReplaceHtmlTag(Html);//替换通用标签


            Html = cms.GetStaticTag(Html);
            Html = cms.GetStaticTag(Html);//二次替换标签

            sb.Append(Html);//生成最终HTML
            sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
            // MessagesBind runs after the CMS passes, so its table HTML is not processed by the
            // tag replacers.
            sb.Replace("{$Hope_MessagesBind$}", MessagesBind());

            Html = cms.ReplaceHtmlTag(Html);//3次替换标签

            Response.Write(sb.ToString());
        }
        else
        {
            Response.Write("<script>alert('请重新登陆！');location.href='../Default.aspx';</script>");
            Response.End();
        }
    }




    /// <summary>
    /// The WHERE clause needs both the message id and the member id, so a YX_MID that belongs to
    /// another sender matches no row. Response.Redirect then reloads the list and ends the current
    /// request.
    /// </summary>
    protected void Del()
    {

        // An empty YX_MID skips both the delete and the redirect.
        if (Request.QueryString["YX_MID"].ToString() != "")
        {
            try
            {
                Exsql.Open();
            }
            catch (Exception ex)
            {
                Response.Write("数据库连接失败！" + ex.Message);
            }
        
            string strcomm = "DELETE  FROM Yx_Messages WHERE Yx_ID=@Yx_ID AND Yx_SendID=@Yx_SendID";
            SqlCommand somd = new SqlCommand(strcomm, Exsql.con);
            somd.Parameters.AddWithValue("@Yx_ID", Request.QueryString["YX_MID"].ToString());
            somd.Parameters.AddWithValue("@Yx_SendID", Convert.ToInt32(Session["userid"]));
            try
            {
                somd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Response.Write("删除在线信息是出错！" + ex.Message);
            }
            Exsql.Close();
            Response.Redirect("~/VipUser/Yx_Messages.aspx");
        }
    }
}
