using System;
using System.Linq;
using System.Web;
using System.Text;

/// <summary>
///Lipin 的摘要说明
/// </summary>
public partial class LiPin : System.Web.UI.Page
{
    private DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    public LiPin()
    {

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        string HTML = "";
        StringBuilder sb = new StringBuilder();
        DrabeTra.DrabeTra_CMS C = new DrabeTra.DrabeTra_CMS();
        // One DrabeTra_CMS object runs every pass. The skin placeholder is filled at the end.
        HTML = C.GetAllTag("LiPin");
        HTML = C.GetUserTag(HTML);
        HTML = C.ReplaceHtmlTag(HTML);
        HTML = C.GetStaticTag(HTML);
        sb.Append(HTML);
        sb.Replace("{$Hope_Skin$}", C.SitSkinName());
        Response.Write(sb.ToString());
    }
}
