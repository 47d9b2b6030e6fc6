using PetShop.Model;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public class HSearchResult : System.Web.UI.Page
{
    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string htmls = "";
        DrabeTra.DrabeTra_CMS Hope_CMS = new DrabeTra.DrabeTra_CMS();
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // SQL Server accepts "'HSearchResult'and" without a space because the quote ends the
        // literal. TemplateID() is appended unquoted, so its value must be numeric.
        htmls = Hope_CMS.GetMob(" select * from YX_CMSModel where YX_CMSModelName='HSearchResult'and YX_TemplateType=" + Hope_CMS.TemplateID());  //获取模板

        htmls = Hope_CMS.GetUserTag(htmls);//替换用户标签
        htmls = Hope_CMS.ReplaceHtmlTag(htmls);  //替换页面
        htmls = Hope_CMS.GetStaticTag(htmls);   //获取静态替换内容
        sb.Append(htmls); //页面输出

        // The skin placeholder is replaced after all tag passes so none is left in the output.
        sb.Replace("{$Hope_Skin$}", Hope_CMS.SitSkinName());
        Response.Write(sb.ToString());
    }


}
