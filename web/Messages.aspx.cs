/*
 * Renders the Messages page from its template. ArticleCMS user-tag and HTML-tag passes run first,
 * then the same DrabeTra_CMS passes the other pages use, and finally the skin placeholder is
 * replaced.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Text;
using RALTAFEN.Pages;




public partial class Messages : System.Web.UI.Page
{
    YX_sql exsql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {

        StringBuilder sb = new StringBuilder();
        string str = "";
        DrabeTra_CMS cscn = new DrabeTra_CMS();
        ArticleCMS acscn = new ArticleCMS();
        str = cscn.GetAllTag("Messages");
        // The article passes run first, so whatever they insert still goes through the
        // DrabeTra_CMS passes.
        str = acscn.GetUserTag(str);
        str = acscn.ReplaceHtmlTag(str);
        str = cscn.GetUserTag(str);
        str = cscn.ReplaceHtmlTag(str);
        str = cscn.GetStaticTag(str);
        sb.Append(str);
        sb.Replace("{$Hope_Skin$}", cscn.SitSkinName());
        Response.Write(sb.ToString());





    }
}
