/*
 * Renders one tag expression, {#Hope_Correlation*10,0#}, into HTML by running it twice through the
 * tag-processing steps of the two template objects, then fills in the site skin name and writes
 * the result as the whole response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class YX_labe : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string str_Connect = "";
        DrabeTra_CMS DrabeTra = new DrabeTra_CMS();
        RALTAFEN.Pages.ArticleCMS cc = new RALTAFEN.Pages.ArticleCMS();
        // The repeated GetUserTag, ReplaceHtmlTag and GetStaticTag passes let tags produced by one
        // pass be expanded by the next.
        str_Connect = DrabeTra.GetUserTag("{#Hope_Correlation*10,0#}");
        str_Connect = cc.GetUserTag(str_Connect);
        str_Connect = cc.ReplaceHtmlTag(str_Connect);
        str_Connect = cc.GetUserTag(str_Connect);
        str_Connect = cc.ReplaceHtmlTag(str_Connect);
        str_Connect = DrabeTra.GetUserTag(str_Connect);
        str_Connect = DrabeTra.ReplaceHtmlTag(str_Connect);
        str_Connect = DrabeTra.GetStaticTag(str_Connect);
        str_Connect = DrabeTra.GetUserTag(str_Connect);
        str_Connect = DrabeTra.ReplaceHtmlTag(str_Connect);
        str_Connect = DrabeTra.GetStaticTag(str_Connect);
        str_Connect = str_Connect.Replace("{$Hope_Skin$}", DrabeTra.SitSkinName());
        Response.Write(str_Connect);
    }
}
