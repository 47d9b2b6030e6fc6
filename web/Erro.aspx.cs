using PetShop.Model;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RALTAFEN.ProductPages;
using DrabeTra;
using DrabeTraEmail;
using System.Data.SqlClient;
using System.Text;

public class Erro : System.Web.UI.Page
{
    private DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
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

    /// <summary>
    /// Builds the page from the "Erro" template and writes it straight to the response; no server
    /// controls are rendered.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Exsql.Open();
        string htmls = "";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        DrabeTra.DrabeTra_CMS Hope_CMS = new DrabeTra.DrabeTra_CMS();
        htmls = Hope_CMS.GetAllTag("Erro");  //获取模板
        htmls = Hope_CMS.GetUserTag(htmls);  //替换用户标签
        htmls = Hope_CMS.ReplaceHtmlTag(htmls);  //替换页面
        htmls = Hope_CMS.GetStaticTag(htmls);   //获取静态替换内容
        // This second ReplaceHtmlTag runs after GetStaticTag so page tags brought in by the static
        // content are replaced too.
        htmls = Hope_CMS.ReplaceHtmlTag(htmls);  //替换页面
        sb.Append(htmls); //页面输出

        // The skin placeholder is replaced after every tag pass, so copies added by any pass are
        // covered.
        sb.Replace("{$Hope_Skin$}", Hope_CMS.SitSkinName());
        Response.Write(sb.ToString());
    }


}
