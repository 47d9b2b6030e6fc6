using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;
using System.Text;

///BuyProduct_Comp 的摘要说明
public partial class buyproduct_comp : System.Web.UI.Page
{
    private YX_sql Exsql = new YX_sql();
    //商品比較

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["Action"] != "DelColl")
            {
                // Unless Action is DelColl, the form must carry a non-empty yx_id; without one the
                // user is told to choose products and sent to default.aspx.
                if (HttpContext.Current.Request.Form["yx_id"] == "" || HttpContext.Current.Request.Form["yx_id"] == null)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请选择要对比的商品", "default.aspx");
                    // Response.End stops the request here, so the template below is never rendered
                    // without a selection.
                    Response.End();
                }
            }
            string HTML = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS C = new DrabeTra_CMS();
            HTML = C.GetAllTag("BuyProduct_Comp");
            HTML = C.GetUserTag(HTML);
            HTML = C.ReplaceHtmlTag(HTML);
            HTML = C.GetStaticTag(HTML);
            sb.Append(HTML);
            sb.Replace("{$Hope_Context$}", "");
            sb.Replace("{$Hope_Brand$}", "");
            sb.Replace("{$Hope_Type$}", "商品对比-");
            sb.Replace("{$Hope_Skin$}", C.SitSkinName());
            Response.Write(sb.ToString());
        }
    }
}
