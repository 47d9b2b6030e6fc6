/*
 * Renders the search page from the "SearchPage" CMS template, expanding user, HTML and static tags
 * in that order, then fills in the skin name and writes the result straight to the response.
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

public partial class SearchKey : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string temp;
        DrabeTra_CMS CMSClass = new DrabeTra_CMS();

        StringBuilder builder = new StringBuilder();
        temp = CMSClass.GetAllTag("SearchPage");
        temp = CMSClass.GetUserTag(temp);
        temp = CMSClass.ReplaceHtmlTag(temp);
        temp = CMSClass.GetStaticTag(temp);
        builder.Append(temp);
        builder.Replace("{$Hope_Skin$}", CMSClass.SitSkinName());
        Response.Write(builder.ToString());
    }
}
