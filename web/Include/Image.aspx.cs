/*
 * Hands every load of this page, postbacks included, to one static DrawImage call that takes no
 * arguments.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Include_Image : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.CreateImage.DrawImage();
    }
}
