/*
 * Renders the Map page. The Map template passes through GetAllTag, GetUserTag, ReplaceHtmlTag and
 * GetStaticTag of DrabeTra_CMS, then the skin placeholder is filled and the result is written.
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

public partial class Map : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_CMS cscn = new DrabeTra_CMS();
        //资源管理变量...
        string str = "";
        StringBuilder sb = new StringBuilder();
        str = cscn.GetAllTag("Map");
        str = cscn.GetUserTag(str);
        str = cscn.ReplaceHtmlTag(str);
        str = cscn.GetStaticTag(str);
        sb.Append(str);
        // Only the skin placeholder is replaced on this page.
        sb.Replace("{$Hope_Skin$}", cscn.SitSkinName());

        Response.Write(sb.ToString());
        
        
    }


}
