/*
 * Builds the admin frame's navigation menu as an HTML string and sets the page title. Page_Load
 * fills the public MenList field through GetMenList, which runs the GetMentList stored procedure
 * for the current template and emits one collapsible block of channel links per returned row. It
 * then takes the title from the application-level "http" value and, when DrabeTra_fc.Exec_check()
 * returns true, redirects to index.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public partial class Admin_Default : System.Web.UI.Page
{
    /// <summary>
    /// Holds the generated menu markup; it stays empty until Page_Load runs, and also when the
    /// procedure returns no rows.
    /// </summary>
    public string MenList = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        //菜单列表
        GetMenList(ref MenList);

        // Application["http"] must be set before this page loads, since ToString() is called on it
        // directly.
        this.Page.Title = Application["http"].ToString();
        // The menu is built before this check, so the stored procedure still runs on requests that
        // end up redirected.
        if (DrabeTra.DrabeTra_fc.Exec_check())
        {
            Response.Redirect("index.aspx");
        }
    }

    /// <summary>
    /// The caller passes its own MenList field by ref, so the result lands in that field; it is
    /// assigned once, after the loop.
    /// </summary>
    public void GetMenList(ref string MenList)
    {

        string sMenList = "";
        YX_sql DrabeTraData = new YX_sql();
        DrabeTra_CMS HAS = new DrabeTra_CMS();
        DrabeTraData.Open();
        // One input parameter, @TempID, an Int of size 4 whose value is the template ID from
        // DrabeTra_CMS.TemplateID().
        YX_sql.YX_ProceducreParameter[] parameter = new YX_sql.YX_ProceducreParameter[1];
        parameter[0].L_dbtPType = System.Data.SqlDbType.Int;
        parameter[0].L_iPSize = 4;
        parameter[0].L_obPValue = HAS.TemplateID();
        parameter[0].L_pdDirection = System.Data.ParameterDirection.Input;
        parameter[0].L_strPName = "@TempID";

        // Only the first result table is read; column 0 is used as the channel ID in every link
        // and YX_ChannelName as the visible label.
        DataSet ds = DrabeTraData.YX_PROCEDURE_DataSet("GetMentList", parameter);
        DataTable dt = ds.Tables[0];
        for (int i = 0; i < dt.Rows.Count; i++)
        {

            DataRow dr = dt.Rows[i];
            // Each channel header toggles the row whose id is "g_1" followed by i + 2, so row 0
            // pairs with g_12, row 1 with g_13 and row 10 with g_112; the id two lines below must
            // be built the same way.
            sMenList += "<tr><td onmouseover=\"over(this)\" onmouseout=\"out(this)\" onclick=\"collapse('g_1" + (i + 2) + "')\" >";
            // Channel names are HTML-encoded here and in the channel management link further down.
            sMenList += "<table  width=139 height=36 cellpadding=\"0\" cellspacing=\"0\"><tr><td background=\"images/CMS.jpg\" height=36   style='font-weight:bold;color:white;padding-right:13px;filter:DropShadow(Color=#2664BD, OffX=3, OffY=3, Positive=true);cursor:hand' >" + HttpUtility.HtmlEncode(dr["YX_ChannelName"].ToString()) + "</td></tr></table></td></tr>";
            sMenList += "<tr><td id=\"g_1" + (i + 2) + "\"><div><p><img src=\"images/dot.gif\" />";
            // Every link targets the mainFrame frame, so pages open beside the menu.
            sMenList += "<a href=\"channel/YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">文章分类管理</a> |";
            sMenList += "<a href=\"channel/YX_AddArticleClass.aspx?action=add&ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">添加</a></p><br>";
            sMenList += "<p><img src=\"images/dot.gif\" />";
            sMenList += "<a href=\"channel/YX_News.aspx?YX_FS=Admin&ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">文章列表管理</a> |";
            sMenList += "<a href=\"channel/YX_News.aspx?ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">添加</a>";
            sMenList += "</p><br>";
            sMenList += "<p><img src=\"images/dot.gif\" />";
            sMenList += "<a href=\"channel/YX_EditChannel.aspx?YX_ID=" + dr[0].ToString() + "\" target=\"mainFrame\">" + HttpUtility.HtmlEncode(dr["YX_ChannelName"].ToString()) + "管理</a></p><br>";
            sMenList += "<p><img src=\"images/dot.gif\" />";
            sMenList += "<a href=\"channel/YX_Admin_SitModel.aspx?ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">模版管理</a> |";
            sMenList += "<a href=\"channel/YX_Admin_SitModel.aspx?YX_FS=Add&ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">添加</a></p><br>";
            sMenList += "<p><img src=\"images/dot.gif\" />";
            sMenList += "<a href=\"YX_SitModel/YX_Module.aspx?ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">模块管理</a> |";
            // This add link carries no ChannelID, unlike the other add links in the block.
            sMenList += "<a href=\"YX_SitModel/YX_Module.aspx?YX_FS=AddCMS\" target=\"mainFrame\">添加</a></p><br>";
            sMenList += "<p><img src=\"images/dot.gif\" />";
            sMenList += "<a href=\"YX_labe/yx_labeview.aspx?YX_FS=Admin&ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">自定义标签管理</a> |";
            sMenList += "<a href=\"YX_labe/Yx_labeadd.aspx?YX_FS=CurCMS&ChannelID=" + dr[0].ToString() + "\" target=\"mainFrame\">添加</a></p><br>";
            // The two generate links differ only by actionstring=all.
            sMenList += "<p><img src='images/dot.gif' /><a href='YX_GetNewsHtml.aspx?ChannelID=" + dr[0].ToString() + "' target='mainFrame'>自定义生成</a>";
            sMenList += "<a href='YX_GetNewsHtml.aspx?ChannelID=" + dr[0].ToString() + "&actionstring=all' target='mainFrame'> 全部生成</a></p>";
            sMenList += "</div></td></tr>";

        }
        MenList = sMenList;

      
    }
}
