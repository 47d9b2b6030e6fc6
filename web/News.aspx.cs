/*
 * Shows the news page by loading the "News" template, running the user, HTML and static tag passes
 * in that order, then replacing the skin placeholder and writing the result directly to the
 * response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;
using RALTAFEN.ProductPages;
using RALTAFEN.Pages;

public partial class News : System.Web.UI.Page
{
    /// <summary>
    /// Read through HttpContext.Current at construction, not through the page's Request property.
    /// </summary>
    public string ClassID = System.Web.HttpContext.Current.Request["ClassID"];
    public string classname="";

    protected void Page_Load(object sender, EventArgs e)
    {
        string result = "";
        StringBuilder htmbulider = new StringBuilder();
        DrabeTra_CMS cms = new DrabeTra_CMS();
        result = cms.GetAllTag("News");
        result = cms.GetUserTag(result);
        result = cms.ReplaceHtmlTag(result);
        result = cms.GetStaticTag(result);
        htmbulider.Append(result);

        // The skin name is set after GetStaticTag, so that pass still sees the raw placeholder.
        htmbulider.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(htmbulider.ToString());
    }
}
//主要是用于显示新闻
