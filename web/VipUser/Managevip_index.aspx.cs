/*
 * Serves the member home page on the first request. When the login cookie is missing, it writes a
 * script alert that sends the browser to Default.aspx. Otherwise it loads the "Managevip_index"
 * template for the current template id, runs the CMS tag passes and writes the result straight to
 * the response.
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
using System.Text;
using RALTAFEN.ProductPages;




public partial class VipUser_Managevip_index : System.Web.UI.Page
{
   
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!Page.IsPostBack)
        {
            if (Request.Cookies[ProductCMS.GetCookieName()] == null)
            {
                Response.Write("<script>alert('请重新登陆！');location.href='../Default.aspx';</script>");
                // Response.End stops the request here, so nothing below runs without the cookie.
                Response.End();
            }

            string Html = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();

            Html = cms.GetMob("Managevip_index", cms.TemplateID());
            Html = cms.GetUserTag(Html);//替换用户自定义标签

            Html = cms.ReplaceHtmlTag(Html);//替换通用标签


            Html = cms.GetStaticTag(Html);
            // The static-tag pass runs a second time so that tags produced by the first pass are
            // replaced too.
            Html = cms.GetStaticTag(Html);//二次替换标签


            sb.Append(Html);//生成最终HTML
            sb.Replace("{$Hope_Skin$}", cms.SitSkinName());//站点皮肤

            Html = cms.ReplaceHtmlTag(Html);//3次替换标签
            Response.Write(sb.ToString());
        }
    }
}
