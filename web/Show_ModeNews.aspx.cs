/*
 * Renders a news-class page from the Show_ModeNews template. It first looks up the class name for
 * the ClassId request value and inserts it in brackets at {$News_UrlName$}.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;

public partial class Show_ModeNews : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    public string YX_ID = HttpContext.Current.Request["ClassId"];
    public string classname="";
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.DrabeTra_fc.Check_num(YX_ID);
        //根据栏目ID取得栏目名称
        Exc_sql.Open();
        int classId;
        // A non-numeric ClassId leaves classId at 0 for the lookup.
        int.TryParse(YX_ID, out classId);
        string sql1 = "select YX_ClassName from YX_NewsClass where YX_ID=" + classId;
        SqlDataReader dr1 = Exc_sql.Re_dr(sql1);
        if (dr1.Read())
        {
            // The name is wrapped in 【】; with no matching class, classname stays empty.
            classname = "【" + dr1[0].ToString() + "】";
        }
        dr1.Close();
        Exc_sql.Close();
        // The name lookup runs on every request, but the page is written only on the first one.
        if (!IsPostBack)
        {
            string html = "";
            DrabeTra.DrabeTra_CMS CHP = new DrabeTra.DrabeTra_CMS();
            StringBuilder builder = new StringBuilder();
            // Convert.ToInt16 turns a null ClassId into 0.
            CHP._ClassID = Convert.ToInt16(YX_ID);
            html = CHP.GetAllTag("Show_ModeNews");//调用静态数据
            html = CHP.GetUserTag(html);
            html = CHP.ReplaceHtmlTag(html);
            html = CHP.GetStaticTag(html);
            html = html.Replace("{$News_UrlName$}", classname);
            builder.Append(html);
            builder.Replace("{$Hope_Skin$}", CHP.SitSkinName());
            Response.Write(builder.ToString());
        }
    }
}
