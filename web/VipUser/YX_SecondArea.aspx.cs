/*
 * Page for a shop named by the "username" request value. On the first load it looks up an active
 * shop (yx_stat=1) owned by that user and redirects to Application["Server_name"] when the lookup
 * returns 0. Url and shopname give the shop link and the name for the page's output.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
using RALTAFEN.ProductPages;


public partial class VipUser_YX_SecondArea : System.Web.UI.Page
{
    SolsaLio_DB db = new SolsaLio_DB();
    YX_sql Exc_sql = new YX_sql();
    string sql = "";
    private string username = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        username = HttpContext.Current.Request["username"];
        if (!Page.IsPostBack)
        {
            // Single quotes are doubled so the name stays inside the SQL literal; a null name
            // becomes an empty string.
            sql = "select yx_shopid from YX_Shop where yx_shopuser='" + (username ?? "").Replace("'", "''") + "' and yx_stat=1";
            int num = Exc_sql.YX_Execint(sql);
            if (num == 0)
            {
                string serverstr = Application["Server_name"].ToString();
                HttpContext.Current.Response.Redirect(serverstr);
            }
        }
    }
    public string Url()
    {
        string str = "";
         str =db.System_Http()+ "showshop.aspx?uin=" + username + "";
         return str;
    }
    public string shopname()
    {
        string str = "";
        str = username;
        return str;
    }
}
