/*
 * Renders the page that offers the online payment platforms for an order. It reads orderid and
 * money from the request and queries at most two YX_Onlinepayment rows (yx_id 1 or 2 with nonzero
 * yx_hankok). Each row becomes a hidden field plus a submit button, and the result fills
 * placeholders in the "Worth" template, which is then written as the whole response.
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

public partial class VipUser_YX_Worth : System.Web.UI.Page
{
    /// <summary>
    /// The reader from Re_dr is used between Open and Close, and it is closed before the connection
    /// is.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    private string orderid = "";
    private string money = "";
    private string sql = "";
    private string bank = ""; //支付平台
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing parameter yields null, HtmlEncode passes null through, and
        // StringBuilder.Replace with null simply removes the placeholder.
        orderid = Context.Request["orderid"];
        money = Context.Request["money"];
        Exc_sql.Open();
        sql = "select top 2 * from YX_Onlinepayment where (yx_id=2 or yx_id=1)  and yx_hankok<>0";
        SqlDataReader YX_Onlinepayment = Exc_sql.Re_dr(sql);
        System.Text.StringBuilder strB = new System.Text.StringBuilder();
        while (YX_Onlinepayment.Read())
        {
            // Each row adds a hidden v_md5info field carrying yx_hankuser and a submit button
            // labelled yx_hankname, so two matching rows give two field-and-button pairs.
            strB.Append("<input type=hidden name=v_md5info value='" + YX_Onlinepayment["yx_hankuser"].ToString() + "'> <input type=submit value='" + YX_Onlinepayment["yx_hankname"] + "'>");
        }
        YX_Onlinepayment.Close();
        Exc_sql.Close();
        string str = "";
        System.Text.StringBuilder str_temp2 = new System.Text.StringBuilder();  //创建一个StringBuilder对象
        DrabeTra_CMS mylab = new DrabeTra_CMS();
        str = mylab.GetAllTag("Worth");
        str = mylab.GetUserTag(str);
        str = mylab.ReplaceHtmlTag(str);   //将固定标签替换
        str = mylab.GetStaticTag(str);
        str = mylab.GetStaticTag(str);
        str_temp2.Append(str);
        str_temp2.Replace("{$Hope_Orderid$}", HttpUtility.HtmlEncode(orderid));
        str_temp2.Replace("{$Hope_Money$}", HttpUtility.HtmlEncode(money));
        // The platform fragment is markup built above, so unlike the order id and amount it is
        // inserted without HTML encoding.
        str_temp2.Replace("{$Hope_Brand$}", strB.ToString());
        str_temp2.Replace("{$Hope_Skin$}", mylab.SitSkinName());
        str = mylab.ReplaceHtmlTag(str); //将固定标签替换
        Response.Write(str_temp2.ToString());
    }
}
