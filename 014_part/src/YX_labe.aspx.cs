using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;

public partial class YX_labe : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string str_Connect = "";
        ChangeHope_CMS ChangeHope = new ChangeHope_CMS();
        CHP.Pages.ArticleCMS cc = new CHP.Pages.ArticleCMS();
        str_Connect = ChangeHope.GetUserTag("{#Hope_Correlation*10,0#}");
        str_Connect = cc.GetUserTag(str_Connect);
        str_Connect = cc.ReplaceHtmlTag(str_Connect);
        str_Connect = cc.GetUserTag(str_Connect);
        str_Connect = cc.ReplaceHtmlTag(str_Connect);
        str_Connect = ChangeHope.GetUserTag(str_Connect);
        str_Connect = ChangeHope.ReplaceHtmlTag(str_Connect);
        str_Connect = ChangeHope.GetStaticTag(str_Connect);
        str_Connect = ChangeHope.GetUserTag(str_Connect);
        str_Connect = ChangeHope.ReplaceHtmlTag(str_Connect);
        str_Connect = ChangeHope.GetStaticTag(str_Connect);
        str_Connect = str_Connect.Replace("{$Hope_Skin$}", ChangeHope.SitSkinName());
        Response.Write(str_Connect);
    }
}
