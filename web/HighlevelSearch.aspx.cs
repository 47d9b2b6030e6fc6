/*
 * Builds the advanced search page from the "HighlevelSearch" CMS template, running it through
 * user, HTML and static tag expansion in that order. It then fills the remaining placeholders and
 * writes the result straight to the response. The searchtype request value decides which of two
 * search panels starts hidden.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using DrabeTra;
using RALTAFEN.Pages;

public partial class HighlevelSearch : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string searchtype = "";
        // Any non-empty searchtype hides the product panel and marks the shop tab current; a
        // missing or empty value hides the shop panel and marks the product tab.
        if(Request["searchtype"] != null && Request["searchtype"] != "")
        {
            searchtype="<script>document.getElementById('searchpro').style.display='none';document.getElementById('search_shop').className='li_now';"
            + "	document.getElementById('search_pro').className='';</script>";
        }
        else
        {
            searchtype="<script>document.getElementById('searchshop').style.display='none';document.getElementById('search_shop').className='';"
            + "	document.getElementById('search_pro').className='li_now';</script>";
        }

        string temp;
        DrabeTra_CMS CMSClass = new DrabeTra_CMS();
        StringBuilder builder = new StringBuilder();
        temp = CMSClass.GetAllTag("HighlevelSearch");
        temp = CMSClass.GetUserTag(temp);
        temp = CMSClass.ReplaceHtmlTag(temp);
        temp = CMSClass.GetStaticTag(temp);
        builder.Append(temp);
        // Context and brand placeholders are cleared to empty strings, and the type placeholder
        // gets a fixed page-title prefix.
        builder.Replace("{$Hope_Context$}", "");
        builder.Replace("{$Hope_Brand$}", "");
        builder.Replace("{$Hope_Type$}", "搜索页面-");
        builder.Replace("{$Hope_searchtype$}", searchtype.ToString());
        builder.Replace("{$Hope_Skin$}", CMSClass.SitSkinName());
        Response.Write(builder.ToString());
    }
}
