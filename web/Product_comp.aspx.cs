/*
 * Renders the product comparison page from the Product_Comp template on a first request. Unless
 * Action is DelColl, a posted yx_id is required; without it a message is shown and the request
 * ends before any rendering.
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

public partial class product_comp : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // DelColl requests skip the selection check, so they render even when no yx_id is
            // posted.
            if (Request["Action"] != "DelColl")
            {
                if (HttpContext.Current.Request.Form["yx_id"] == "" || HttpContext.Current.Request.Form["yx_id"] == null)
                {
                    DrabeTra_fc.Show_Msg("请选择要对比的商品");
                    Response.End();
                }
            }
           

            //资源管理变量...
            string str = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS cscn = new DrabeTra_CMS();
            str = cscn.GetAllTag("Product_Comp");
            str = cscn.GetUserTag(str);
            str = cscn.ReplaceHtmlTag(str);
            str = cscn.GetStaticTag(str);
            sb.Append(str);
            sb.Replace("{$Hope_Skin$}", cscn.SitSkinName());
            Response.Write(sb.ToString());
        }
    }
}
