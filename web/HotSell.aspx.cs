using System;
using System.Web;
using DrabeTra;
using RALTAFEN.Pages;
using System.Text;

/// <summary>
///Hotsell 的摘要说明
/// </summary>
public partial class HotSell : System.Web.UI.Page
{
    /// <summary>
    /// 熱銷
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql YX_OBJ = new YX_sql();
        // The page is built only on the first request. A postback writes nothing.
        if (!IsPostBack)
        {
            if (!IsPostBack)
            {
                YX_OBJ.Open();
                string HTML = "";
                StringBuilder sb = new StringBuilder();
                DrabeTra_CMS C = new DrabeTra_CMS();
                ArticleCMS CMS = new ArticleCMS();
                HTML = C.GetAllTag("Hotsell");
                HTML = CMS.GetUserTag(HTML);
                HTML = CMS.ReplaceHtmlTag(HTML);
                HTML = C.GetUserTag(HTML);
                HTML = C.ReplaceHtmlTag(HTML);
                HTML = C.GetStaticTag(HTML);
                // The extra ReplaceHtmlTag after GetStaticTag replaces tags that the static
                // content introduced.
                HTML = C.ReplaceHtmlTag(HTML);
                sb.Append(HTML);
                // These placeholders are set after all passes, so values inserted here are not
                // parsed as tags.
                sb.Replace("{$Hope_Context$}", "");
                sb.Replace("{$Hope_Brand$}", "");
                sb.Replace("{$Hope_Type$}", "热卖商品-");
                sb.Replace("{$Hope_Skin$}", C.SitSkinName());
                Response.Write(sb.ToString());
                YX_OBJ.Close();
            }
        }
    }
}
