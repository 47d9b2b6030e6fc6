/*
 * Builds the order search page from the OrderSearch template through DrabeTra_CMS, expanding user,
 * HTML and static tags in that order, then substitutes the skin name and writes the result to the
 * response.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using DrabeTra;
using System.Text;

public partial class OrderSearch : System.Web.UI.Page
{
    private YX_sql exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string HTML = "";
        StringBuilder sb = new StringBuilder();
        DrabeTra_CMS C = new DrabeTra_CMS();
        HTML = C.GetAllTag("OrderSearch");
        HTML = C.GetUserTag(HTML);
        HTML = C.ReplaceHtmlTag(HTML);
        HTML = C.GetStaticTag(HTML);
        sb.Append(HTML);
        sb.Replace("{$Hope_Skin$}", C.SitSkinName());
        Response.Write(sb.ToString());
    }
}
