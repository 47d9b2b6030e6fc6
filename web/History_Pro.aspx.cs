/*
 * Builds the History_Pro page by running its template through the article CMS tag passes, then the
 * product CMS passes. It then fills the skin placeholder and writes the HTML to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using RALTAFEN.Pages;
using DrabeTra;
public partial class History_Pro : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string tmpStr = "";
        StringBuilder strhtml = new StringBuilder();

        DrabeTra_CMS cms = new DrabeTra_CMS();
        RALTAFEN.Pages.ArticleCMS ac = new RALTAFEN.Pages.ArticleCMS();
        // Article passes run before product passes, so any tags they emit are still handled by the
        // later passes.
        tmpStr = cms.GetAllTag("History_Pro");
        tmpStr = ac.GetUserTag(tmpStr);
        tmpStr = ac.ReplaceHtmlTag(tmpStr);
        tmpStr = cms.GetUserTag(tmpStr);
        tmpStr = cms.ReplaceHtmlTag(tmpStr);
        tmpStr = cms.GetStaticTag(tmpStr);
        strhtml.Append(tmpStr);
        strhtml.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(strhtml.ToString());
    }

}
