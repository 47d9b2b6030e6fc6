/*
 * Shows the order-saved page. It maps the posted shipping code to a carrier label and builds a
 * payment link for the chosen online gateway. It then fills the "OkOrderSave" template with that
 * link, the order id and the sum, and writes the page to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;
using RALTAFEN.Pages;

public partial class OkOrderSave : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string yx_posttype = "";

        // Only "1", "2" and "3" are mapped. Any other or missing value leaves the label empty, and
        // proPost then carries an empty value.
        switch (Request["Post"])
        {
            case "1":
                yx_posttype = "EMS";
                break;
            case "2":
                yx_posttype = "POST";
                break;
            case "3":
                yx_posttype = "EXPRESS";
                break;
        }
        string yx_alipay = "";
        // The gateway is chosen by exact match on fixed names; anything else produces no payment
        // link.
        if (Request["Alipay"] == "支付宝")
        {
            // The amount and order id are URL-encoded into the query string. The image path keeps
            // template placeholders that later passes fill, with the skin set at the end.
            yx_alipay = "<a href=payonline/Alipay/StandardPay.aspx?proPrice=" + HttpUtility.UrlEncode(Request["SumPri"]) + "&proName=" + HttpUtility.UrlEncode(Request["Order"]) + "&proPost=" + yx_posttype + "><img src=\"{$Hope_SitUrl$}{$Hope_Skin$}images/Alipay1.gif\" border=0></a>";
        }
        else
        {
            if (Request["Alipay"] == "网银在线")
            {
                yx_alipay = "<a href=payonline/chinabank/Send.aspx?v_amount=" + HttpUtility.UrlEncode(Request["SumPri"]) + "&v_oid=" + HttpUtility.UrlEncode(Request["Order"]) + "><img src=\"{$Hope_SitUrl$}{$Hope_Skin$}images/12060.gif\" border=0></a>";
            }
            else
            {
                yx_alipay = "";
            }
        }


        string result = "";
        DrabeTra_CMS cms = new DrabeTra_CMS();
        ArticleCMS cmstag = new ArticleCMS();
        StringBuilder htmbulider = new StringBuilder();
        result = cms.GetAllTag("OkOrderSave");
        result = cmstag.GetUserTag(result);
        result = cmstag.ReplaceHtmlTag(result);
        result = cms.GetUserTag(result);
        result = cms.ReplaceHtmlTag(result);
        // The link is inserted before GetStaticTag and the skin replacement, so its placeholders
        // still get resolved.
        result = result.Replace("{$Hope_Alipay$}", yx_alipay);
        result = cms.GetStaticTag(result);
        htmbulider.Append(result);
        // Both values come straight from the request and are HTML-encoded before they are echoed.
        htmbulider.Replace("{$Hope_SumPrice$}", HttpUtility.HtmlEncode(Request["SumPri"]));
        htmbulider.Replace("{$Hope_OrderID$}", HttpUtility.HtmlEncode(Request["Order"]));
        htmbulider.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(htmbulider.ToString());

    }
}
