using System;
using System.Linq;
using System.Web;
using System.Text;

/// <summary>
///Lipin 的摘要说明
/// </summary>
public partial class LiPin : System.Web.UI.Page
{
    private ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    public LiPin()
    {

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        string HTML = "";
        StringBuilder sb = new StringBuilder();
        ChangeHope.ChangeHope_CMS C = new ChangeHope.ChangeHope_CMS();
        HTML = C.GetAllTag("LiPin");
        HTML = C.GetUserTag(HTML);
        HTML = C.ReplaceHtmlTag(HTML);
        HTML = C.GetStaticTag(HTML);
        sb.Append(HTML);
        sb.Replace("{$Hope_Skin$}", C.SitSkinName());
        Response.Write(sb.ToString());
    }
}
