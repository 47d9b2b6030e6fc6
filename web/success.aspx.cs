/*
 * Renders the member registration success page from the VipRegOk template: user, HTML and static
 * tags are expanded in turn, then the encoded member name and the skin name are substituted and
 * the leftover placeholders filled or blanked before writing.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using DrabeTra;
/// <summary>
/// success
/// </summary>
public partial class success : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string HTML = "";
        StringBuilder sb = new StringBuilder();
        DrabeTra_CMS C = new DrabeTra_CMS();
        HTML = C.GetMob("VipRegOk", C.TemplateID());
        ///Type= 获取会员注册成功.
        HTML = C.GetAllTag("VipRegOk");
        ///Type=用户标签
        HTML = C.GetUserTag(HTML);
        HTML = C.ReplaceHtmlTag(HTML);
        ///Type=静态模块标签
        HTML = C.GetStaticTag(HTML);
        // HtmlEncode returns null when vipstr is missing, and Replace with a null value removes
        // the placeholder.
        HTML = HTML.Replace("{$Hope_SiteUser$}", HttpUtility.HtmlEncode(Request["vipstr"]));
        HTML = HTML.Replace("{$Hope_Skin$}", C.SitSkinName());
        sb.Append(HTML);
        sb.Replace("{$Hope_Context$}", "");
        sb.Replace("{$Hope_Brand$}", "");
        sb.Replace("{$Hope_Type$}", "会员注册成功-");
        sb.Replace("{$Hope_Skin$}", C.SitSkinName());
        Response.Write(sb.ToString());
    }
}
