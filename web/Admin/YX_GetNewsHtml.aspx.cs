using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;
using System.IO;
using System.Text;
using DrabeTra;
using RALTAFEN.Pages;
public class Admin_YX_GetNewsHtml : System.Web.UI.Page
{
    string classid = HttpContext.Current.Request["ClassId"];
    string id = HttpContext.Current.Request["Id"];
    public int ViewNum;
    public string title = "";
    public string content = "";
    public string YX_Addtime = "";
    public string YX_ID = "";
    Stopwatch stw = new Stopwatch();
    protected Admin_YX_CheckLogin chk1;
    protected HtmlHead Head1;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected Button Button1;
    protected Button Button3;
    protected Button Button2;
    protected Button Button4;
    protected HtmlForm form1;
    protected Admin_Admin_Btm ChangHope_btm1;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, postbacks included, so that the button handlers can also run long
        // rebuilds.
        Server.ScriptTimeout = 9999999;
        if (!IsPostBack)
        {
                // A first request carrying actionstring rebuilds the whole channel at once,
                // without a button click.
                if (Request["actionstring"] != null)
                {
                    getall();
                }
        }
    }
    protected void processBar(int c, int t, int seconds)
    {
        // The progress bar page is written once, before the first row, so that later setPgb calls
        // have a script and element to act on; each call flushes so the browser updates while the
        // loop runs.
        if (c == 0)
        {
            string filePath1 = Request.PhysicalApplicationPath + "Admin\\progressbar.htm";
            System.Text.Encoding code = System.Text.Encoding.Default;
            System.IO.StreamReader reader = new System.IO.StreamReader(filePath1, code);
            string str_line = reader.ReadToEnd();
            Response.Write(str_line);
            reader.Close();
            Response.Flush();
        }
        // Percent complete is integer math on (c + 1) * 100 / t: with t = 8 and c = 2 this gives
        // 37; the last row (c = t - 1) always gives 100. t is never 0 here because the loop only
        // calls this for an existing row.
        Response.Write("<script>setPgb('pgbMain'," + (c + 1) * 100 / t + "," + t + "," + seconds + ");</script>");
        Response.Flush();
    }
    private void SetHtml(string sql)
    {

        YX_sql conn = new YX_sql();
        ArticleCMS cms = new ArticleCMS();
        DrabeTra.DrabeTra_CMS ch = new DrabeTra.DrabeTra_CMS();
        SqlDataAdapter sqlda = new SqlDataAdapter(sql, conn.con);
        DataSet objds = new DataSet();
        sqlda.Fill(objds, "SetMod");
        DataTable dt = objds.Tables["SetMod"];
        stw.Start();
        string sqlt = "";
        string newstr = "";
        int yx_c = 0;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow dr = dt.Rows[i];
            title = dr["YX_NewsTitle"].ToString();
            content = dr["YX_Content"].ToString();
            YX_Addtime = dr["YX_Addtime"].ToString();
            ViewNum = Convert.ToInt32(dr["YX_ViewNum"]);
            YX_ID = dr["YX_ID"].ToString();
            yx_c = Convert.ToInt32(dr["YX_newsClass"]);
            string temptext = "";
           
                StringBuilder sb = new StringBuilder();

                // The template is read again for every row because the placeholders below are
                // replaced in place.
                temptext = cms.GetArticleMob("ArticleContent", Convert.ToInt32(Request["ChannelID"]), cms.TemplateID());

                temptext = cms.GetUserTag(temptext);
                temptext = cms.ReplaceHtmlTag(temptext);
                temptext = cms.GetStaticTag(temptext);

                string bsqd = "select yx_classname,yx_channelclass from YX_Article_CMSClass where  yx_id=" + yx_c + "";
                System.Data.SqlClient.SqlDataReader bak1 = conn.Re_dr(bsqd);
                string userclass = "";
                string yx_channelclass = "";
                string xw = "";
                if (bak1.Read())
                {
                    yx_channelclass = bak1["yx_channelclass"].ToString();
                    userclass = bak1["yx_classname"].ToString();
                    xw = bak1["yx_classname"].ToString();
                }
                // If the category row is missing, xw stays empty and the title still gets both
                // dashes.
                temptext = temptext.Replace("{$News_HttpTitle$}", title + "-" + xw + "-");
                bak1.Close();
                // The channel directory comes from the category's channel; if it is not found,
                // userclass is left as the plain class name with no link.
                bsqd = "select yx_channeldir from YX_Channel where yx_id='" + yx_channelclass + "'";
                bak1 = conn.Re_dr(bsqd);
                if (bak1.Read())
                {
                    userclass = "<a href=../" + bak1["yx_channeldir"].ToString() + "/ArticleList.aspx?Flag=1&ClassId=" + yx_c + " target=_blank>" + userclass + "</a>";
                }
                bak1.Close();
                temptext = temptext.Replace("{$News_title$}", title);
                temptext = temptext.Replace("{$News_Addtime$}", YX_Addtime);
                temptext = temptext.Replace("{$News_ReadNums$}", ViewNum.ToString());
                temptext = temptext.Replace("{$News_Content$}", content);
                temptext = temptext.Replace("{$News_ID$}", YX_ID);
                temptext = temptext.Replace("{$News_newtitle$}", userclass);
                temptext = ch.GetUserTag(temptext);
                temptext = ch.ReplaceHtmlTag(temptext);
                temptext = ch.GetStaticTag(temptext);
               
                
                // The previous article is the highest approved ID below this one in the same
                // category; the next query takes the lowest approved ID above it. Both stay within
                // one category, not the whole channel.
                sqlt = "select top 1 c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,a.yx_classname,c.YX_newsClass from  YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_NewsSH=1 and c.YX_ID<" + Convert.ToInt32(YX_ID) + " and c.YX_newsClass=" + yx_c + " order by c.YX_ID desc";//上一条
                SqlDataReader dr1 = conn.Re_dr(sqlt);
                if (dr1.Read())
                {
                    // Column index 1 is YX_NewsTitle in this select list, so reordering the
                    // columns changes which value becomes the link text.
                    newstr = "上一条：<a href=" + ch.Hope_SitUrl + "Html\\" + Convert.ToDateTime(dr1["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + dr1["YX_ID"] + ".htm>" + DrabeTra_fc.newstr(dr1[1].ToString(), 18) + "...</a>";
                }
                else
                {
                    newstr = "上一条没有了。";
                }
                temptext = temptext.Replace("{$Show_PrvTitle$}", newstr);
                dr1.Close();
                sqlt = "select top 1 c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,c.YX_newsClass,a.yx_classname from  YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_NewsSH=1 and c.YX_ID>" + Convert.ToInt32(YX_ID) + " and c.YX_newsClass=" + yx_c + " order by c.YX_ID asc";//下一条
                dr1 = conn.Re_dr(sqlt);
                if (dr1.Read())
                {
                    newstr = "下一条：<a href=" + ch.Hope_SitUrl + "Html\\" + Convert.ToDateTime(dr1["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + dr1["YX_ID"] + ".htm>" + DrabeTra_fc.newstr(dr1[1].ToString(), 18) + "...</a>";
                }
                else
                {
                    newstr = "下一条没有了。";
                }
                temptext = temptext.Replace("{$Show_NextTitle$}", newstr);
                dr1.Close();
                dr1.Dispose();
                sb.Append(temptext);
                sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
                // The file name is the add time formatted as seconds, minutes, hours, day and
                // month with the dashes removed, then the ID: 5 s, 7 min, 3 h, 12th of June with
                // ID 42 gives "0507031206" + "42" = "050703120642.htm". The previous and next
                // links build their names the same way, so these formats must stay identical or
                // the links point to missing files.
                string str = Server.MapPath("../") + "Html\\" + Convert.ToDateTime(dr["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + dr["YX_ID"] + ".htm";
                ch.SetHtml(sb, str);
                processBar(i, dt.Rows.Count, (int)stw.Elapsed.TotalMilliseconds);
          
        }
        stw.Stop();
        conn.Close();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            string YX_Keyword = TextBox1.Text;
            string YX_Keyword1 = TextBox2.Text;
            // Both boxes are parsed before Check_num runs; non-numeric text throws and is reported
            // by the catch below as invalid parameters.
            if (Convert.ToInt32(YX_Keyword) >= Convert.ToInt32(YX_Keyword1))
            {
                DrabeTra_fc.Show_Msg("起始ID不能大于或等于结束ID");
            }
            else
            {
                DrabeTra_fc.Check_num(YX_Keyword);
                DrabeTra_fc.Check_num(YX_Keyword1);
                // Both bounds are exclusive: start 10 and end 20 rebuild IDs 11 through 19.
                string sql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_ID>" + YX_Keyword + " and c.YX_ID<" + YX_Keyword1 + " and c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
                SetHtml(sql);
            }
        }
        catch (Exception)
        {
            DrabeTra_fc.Show_Msg("参数不正确");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        string sql = "";
        sql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where  c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        SetHtml(sql);
    }
   
    protected void Button3_Click(object sender, EventArgs e)
    {
        string ts = Request["TextBox3"];
        string te = Request["TextBox4"];
        string sql = "";
        // If either date box is empty, nothing happens and no message is shown.
        if (ts != "" && te != "")
        {
            DateTime t_start = Convert.ToDateTime(ts);
            DateTime t_end = Convert.ToDateTime(te);
            if (t_start >= t_end)
            {
                DrabeTra_fc.Show_Msg("起始时间不能大于或等于结束时间");
                return;
            }
            // BETWEEN includes both ends of the time range.
            sql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_Addtime between '" + t_start.ToString("yyyyMMdd HH:mm:ss") + "' and '" + t_end.ToString("yyyyMMdd HH:mm:ss") + "' and  c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
            SetHtml(sql);
        }
    }
    public void getall()
    {
        string sql = "";

        sql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        // Articles are marked as built before the rebuild runs, so a failure in SetHtml still
        // leaves them marked.
        string Condition = "update YX_CMSArticle set default_html=1 where YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and default_html=0";
        YX_sql conn = new YX_sql();
        conn.YX_ExecSql(Condition);
        SetHtml(sql);
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        string sql = "";
        // Only rows not yet built are selected; they are marked after the rebuild, so a rebuild
        // that throws leaves them unmarked and they are picked up on the next run.
        sql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and c.default_html=0";
        SetHtml(sql);
        string Condition = "update YX_CMSArticle set default_html=1 where YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and default_html=0";
        YX_sql conn = new YX_sql();
        conn.YX_ExecSql(Condition);
    }
}
