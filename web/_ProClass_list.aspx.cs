/*
 * On first load only, renders the ProClass_list page template through the template objects' tag
 * passes, then fills its fixed placeholders: context and brand are blanked, the type prefix is set
 * to a fixed text and the skin name is inserted. The finished HTML is written straight to the
 * response, and a postback writes nothing.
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

public partial class _ProClass_list : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            // The connection is opened before the tag passes and closed after the response is
            // written.
            Exsql.Open();
            string str_Connect = "";
            System.Text.StringBuilder str_sb = new System.Text.StringBuilder();
            DrabeTra_CMS DrabeTra = new DrabeTra_CMS();
            RALTAFEN.Pages.ArticleCMS cc = new RALTAFEN.Pages.ArticleCMS();
            str_Connect = DrabeTra.GetAllTag("ProClass_list");
            str_Connect = cc.GetUserTag(str_Connect);
            str_Connect = cc.ReplaceHtmlTag(str_Connect);
            str_Connect = DrabeTra.GetUserTag(str_Connect);
            str_Connect = DrabeTra.ReplaceHtmlTag(str_Connect);
            str_Connect = DrabeTra.GetStaticTag(str_Connect);
            // A second ReplaceHtmlTag pass runs after GetStaticTag, so tags brought in by that
            // step are also replaced.
            str_Connect = DrabeTra.ReplaceHtmlTag(str_Connect);
            str_sb.Append(str_Connect);
            //前台公用
            str_sb.Replace("{$Hope_Context$}", "");
            str_sb.Replace("{$Hope_Brand$}", "");
            str_sb.Replace("{$Hope_Type$}","官方集市-");
            str_sb.Replace("{$Hope_Skin$}", DrabeTra.SitSkinName());
            Response.Write(str_sb.ToString());
            Exsql.Close();
        }
    }
}
