/*
 * A user control that halts the hosting page when the request has no site login cookie, showing a
 * login prompt and pointing the browser to the index page. Its two properties re-read the user ID
 * and the decrypted user name from that cookie on each access.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

using RALTAFEN.Pages;
using RALTAFEN.ProductPages;

public partial class Check_user : System.Web.UI.UserControl
{
    private int userid;
    private string name = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            // Ending the response here keeps the rest of the page from rendering after the prompt.
            Response.End();
        }
    }
    public int user_id
    {
        get
        {
            if (Request.Cookies[ProductCMS.GetCookieName()] != null)
            {
                userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
            }
            return userid;
        }
    }
    public string _username
    {
        get
        {
            if (Request.Cookies[ProductCMS.GetCookieName()] != null)
            {
                name = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]);
            }
            return name;
        }
    }
}
