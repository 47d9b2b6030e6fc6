using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Text;

using CHP;
using CHP.AdvDates;
using CHP.Logics;
using CHP.Pages;

public partial class SearchKey : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string temp;
        ChangeHope_CMS CMSClass = new ChangeHope_CMS();

        StringBuilder builder = new StringBuilder();
        temp = CMSClass.GetAllTag("SearchPage");
        temp = CMSClass.GetUserTag(temp);
        temp = CMSClass.ReplaceHtmlTag(temp);
        temp = CMSClass.GetStaticTag(temp);
        builder.Append(temp);
        builder.Replace("{$Hope_Skin$}", CMSClass.SitSkinName());
        Response.Write(builder.ToString());
    }
}
