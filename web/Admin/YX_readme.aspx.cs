using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_YX_readme : System.Web.UI.Page
{
    /// <summary>
    /// Empty on purpose: the page serves static content, so load needs no server-side setup.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
