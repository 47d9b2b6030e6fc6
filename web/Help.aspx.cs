using System;
using System.Web;
using RALTAFEN.Pages;
using DrabeTra;
using System.Text;

/// <summary>
///HelpCenter 的摘要说明
/// </summary>
public partial class Help : System.Web.UI.Page
{
    private YX_sql exsql = new YX_sql();
    public Help()
    {
    }
    /// <summary>
    /// 加载显示帮助中心
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        string HTML = "";
        StringBuilder sb = new StringBuilder();
        DrabeTra_CMS C = new DrabeTra_CMS();
        ArticleCMS CMS = new ArticleCMS();
        // The ArticleCMS passes run first. Tags still present in their output are handled by the
        // DrabeTra_CMS passes that follow.
        HTML = C.GetAllTag("HelpCenter");
        HTML = CMS.GetUserTag(HTML);
        HTML = CMS.ReplaceHtmlTag(HTML);
        HTML = C.GetUserTag(HTML);
        HTML = C.ReplaceHtmlTag(HTML);
        HTML = C.GetStaticTag(HTML);
        sb.Append(HTML);
        // The skin placeholder is replaced last, after every pass.
        sb.Replace("{$Hope_Skin$}", C.SitSkinName());
        Response.Write(sb.ToString());
    }
}
