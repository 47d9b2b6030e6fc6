/*
 * Shows one message the member sent, chosen by the "id" query value, and marks it read. Page_Load
 * requires id. BindNews loads the title, content and reply (Yx_Back) into the public fields, and
 * UpdateIsRead then sets Yx_IsRead=1. On the first load the "Yx_VipNews" template is written with
 * those fields in its placeholders. Both queries also match Yx_SendID to Session["userid"], so
 * another sender's id gives empty fields and no update.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DrabeTra;
using System.Text;
using RALTAFEN.ProductPages;

public partial class VipUser_Yx_VipNews : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    public string content = "";
    public string title = "";
    public string hfcontent = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["id"] != null)
        {
            // Closing BindNews's reader also closes Exsql.con through CloseConnection, so
            // UpdateIsRead opens the connection again.
            BindNews(Request.QueryString["id"].ToString());

            UpdateIsRead(Request.QueryString["id"].ToString());
        }
        else
        {
            Response.Write("<script>alert('参数传递错误！');history.back(-1);</script>");
            Response.End();
        }
        if (!Page.IsPostBack)
        {
            string Html = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            Html = cms.GetAllTag("Yx_VipNews");//读取模板
            Html = cms.GetUserTag(Html);//替换用户自定义标签

            Html = cms.ReplaceHtmlTag(Html);//替换通用标签


            Html = cms.GetStaticTag(Html);
            Html = cms.GetStaticTag(Html);//二次替换标签


            sb.Append(Html);//生成最终HTML
            // The message fields are inserted after the CMS passes, so tag text inside them is not
            // replaced.
            sb.Replace("{$Hope_UserInfo_title$}", title);
            sb.Replace("{$Hope_UserInfo_Content$}", content);
            sb.Replace("{$Hope_UserHFContent$}", hfcontent);
            sb.Replace("{$Hope_Skin$}", cms.SitSkinName());//站点皮肤

            Html = cms.ReplaceHtmlTag(Html);//3次替换标签
            Response.Write(sb.ToString());
        }
    }


    private void BindNews(string noNews)
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }

        string str = "select * from Yx_Messages where Yx_ID=@Yx_ID and Yx_SendID=@Yx_SendID";
        SqlCommand cmd = new SqlCommand(str, Exsql.con);
        cmd.Parameters.AddWithValue("@Yx_ID", noNews);
        // Convert.ToInt32 turns a missing session value into 0, and only rows with Yx_SendID 0
        // would then match.
        cmd.Parameters.AddWithValue("@Yx_SendID", Convert.ToInt32(Session["userid"]));
        SqlDataReader sdr = null;
        try
        {
            sdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch(Exception ex)
        {
            Response.Write("数据库查询在线信息时出错！" + ex.Message);
        }
        if (sdr.Read())
        {

            content = sdr["Yx_Content"].ToString();
            title = sdr["Yx_Title"].ToString();
            hfcontent = sdr["Yx_Back"].ToString();

        }
        else
        {
            // With no match all three fields are cleared, so the placeholders become empty
            // strings.
            content = "";
            title = "";
            hfcontent = "";
        }

        sdr.Close();
    }
    private void UpdateIsRead(string no)
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败!"+ex.Message);
        }

        // Only a row sent by this member is marked read; an unmatched id changes nothing.
        string str = "UPDATE Yx_Messages SET Yx_IsRead=1 where Yx_ID=@Yx_ID and Yx_SendID=@Yx_SendID";
        SqlCommand cmd = new SqlCommand(str, Exsql.con);
        cmd.Parameters.AddWithValue("@Yx_ID", no);
        cmd.Parameters.AddWithValue("@Yx_SendID", Convert.ToInt32(Session["userid"]));
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            Response.Write("数据库操作在线信息时出错！"+ex.Message);
        }
        Exsql.Close();
    }

}
