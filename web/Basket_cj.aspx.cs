/*
 * Renders the purchase step for one product and merges it into a CMS template: the logged-in
 * buyer's saved delivery addresses, the product's seller, name, price, price step and shipping
 * choice. Page_Load first requires the login cookie. On the first request it then reads the
 * address list, the verified product and the product's highest yx_reusercj value from the
 * database, closing each reader before the next query. It substitutes these values into
 * placeholders after the template tag passes. Nothing is written on postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Text;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DrabeTra;
/// <summary>
/// Basket_cj
/// </summary>
public partial class Basket_cj : System.Web.UI.Page 
{
    /// <summary>
    /// Buyer's ID, read from the login cookie in Page_Load; Convert.ToInt32 gives 0 when the
    /// CH_userid value is missing.
    /// </summary>
    public int userid;
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    /// <summary>
    /// Product ID, read from the request (query string, form, cookies or server variables) when the
    /// page object is built. It may be null or non-numeric, so it is parsed with TryParse before
    /// use in SQL and HTML-encoded before output.
    /// </summary>
    private string id = HttpContext.Current.Request["YX_ID"];
    private double dz = 10;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without the login cookie, a login message pointing to Yx_VipLogin.aspx is shown and
        // Response.End stops the request, so userid is read only when the cookie exists.
        if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "Yx_VipLogin.aspx");
            Response.End();
        }
        else
        {
            userid = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
        }
        string html = "";
        string user = "";
        string proname = "";
        string yhfs = "";
        string promes = "";
        string cjprice1="";
        double proprice = 0;
        double projjfd = 0;
        double cjprice = 0;
        // All rendering happens only on the first request; a postback writes nothing after the
        // cookie check.
        if (!IsPostBack)
        {
            int state;
            // The count decides whether the address picker is built; the reader below is opened
            // either way and is closed after the block.
            state = Exsql.YX_Execint("select count(yx_id) from yx_promanger where yx_userid=" + userid + "");
            string sql1 = "select * from yx_promanger where yx_userid=" + userid + "";
            SqlDataReader dr1 = Exsql.Re_dr(sql1);
            if (state > 0)
            {
                // Clicking the new-address image shows the hidden xs form and sets the hidden news
                // field to 0. Choosing a saved address hides the form and sets news to 1, so the
                // posted form tells which source the buyer picked.
                promes = "<tr><td width=18% align=right valign=top >选择收货地址：</td><td align=left class=desc><img onclick=document.getElementById('xs').style.display='';document.getElementById('news').value='0'; src=images/new_address.gif>";
                while (dr1.Read())
                {
                    // Each saved address becomes a radio named dz whose value is the address row
                    // ID; the stored text fields are HTML-encoded, and only the numeric ID is
                    // written unencoded.
                    promes += "<div style='color:#808080;font-size:14px'><input type=radio onclick=document.getElementById('xs').style.display='none';document.getElementById('news').value='1'; checked name=dz value=" + Convert.ToInt32(dr1["yx_id"]) + ">" + HttpUtility.HtmlEncode(Convert.ToString(dr1["yx_userproname"])) + ";" + HttpUtility.HtmlEncode(dr1["yx_userpromoble"].ToString()) + "/" + HttpUtility.HtmlEncode(dr1["yx_userprotel"].ToString()) + ";" + HttpUtility.HtmlEncode(dr1["yx_userproaddress"].ToString()) + ";(" + HttpUtility.HtmlEncode(dr1["yx_userpropost"].ToString()) + ")</div>";
                }
                promes += "</td></tr>";
                // The new-address form starts hidden (display:none), and news defaults to 1,
                // meaning a saved address.
                promes += "<tr><td colspan=2><div id=xs style='display:none'><table><tr><td width=18% align=right valign=top>收货人姓名：</td><td align=left class=desc>";
                promes += "<input name=news value=1 id=news type=hidden size=80 maxlength=100/><input dataType=Chinese  name=yx_userproname  msg=收货人姓名只能为中文  id=Precvinfo size=80 maxlength=100/></td></tr>";
                promes += "<tr id=yx_shdz><td width=18% align=right valign=top >联系电话：</td><td align=left class=desc>";
                promes += "<input name=yx_userprotel id=yx_userprotel size=80 maxlength=100/></td></tr>";
                promes += "<tr id=yx_shdz><td width=18% align=right valign=top >联系手机：</td><td align=left class=desc>";
                promes += "<input name=yx_userpromoble id=yx_userpromoble size=80 maxlength=100/></td></tr>";
                promes += "<tr id=yx_shdz><td width=18% align=right valign=top >详细收货地址：</td><td align=left class=desc>";
                promes += "<input name=yx_userproaddress id=yx_userproaddress size=80 maxlength=100/>";
                promes += "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top >邮政编码：</td>";
                promes += "<td align=left class=desc><input name=yx_userpropost id=yx_userpropost size=80 maxlength=100/>";
                promes += "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top></td>";
                promes += "<td align=left class=desc><div style=color:#808080><input type=checkbox value=1 name=checkd />保存为常用地址</div></td></tr></table></div></td></tr>";
            }
            dr1.Close();
            dr1.Dispose();
            int proid;
            // A missing or non-numeric YX_ID leaves proid at 0, which is then concatenated into
            // the queries as a number.
            int.TryParse(id, out proid);
            // Only products with yx_veri=1 are loaded, joined to the seller's user row to get
            // yx_user. If no row matches, the seller and name stay empty and the price stays 0.
            string sql = "select yx_user,yx_product.yx_id,yx_product.YX_AddTime,yx_product.YX_proyxq,yx_product.yx_userid,yx_productname,yx_proprice,yx_yhdyf,yx_py,yx_kd,yx_gmcount,yx_projjfd from yx_product inner join yx_userinfo on yx_product.yx_userid=yx_userinfo.yx_userid where yx_veri=1 and yx_id="+proid+"";
            SqlDataReader dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                // A buyer cannot buy their own product: matching IDs end the request.
                if (userid == Convert.ToInt32(dr["yx_userid"]))
                {
                    DrabeTra_fc.Show_Msg("你不能购卖自已的商品");
                    Response.End();
                }
                SolsaLio_Product product = new SolsaLio_Product();
                // Getprosj receives the add time and the yx_proyxq period; a negative result is
                // treated as the selling period having ended and stops the request.
                int check = product.Getprosj(dr["YX_AddTime"].ToString(), Convert.ToInt32(dr["YX_proyxq"]));
                if (check < 0)
                {
                    DrabeTra_fc.Show_Msg("此商品购卖时间已结束，不能再交易");
                    Response.End();
                }
                user = dr["yx_user"].ToString();
                proname = dr["yx_productname"].ToString();
                proprice = Convert.ToDouble(dr["yx_proprice"]);
                projjfd = Convert.ToDouble(dr["yx_projjfd"]);
                // yx_yhdyf 2 offers a choice of two shipping fees (yhfs 1 or 2, with the first
                // preselected); any other value shows no postage. The hidden yx_yhdyf field sends
                // the mode back with the form.
                if (Convert.ToInt32(dr["yx_yhdyf"]) == 2)
                {
                    yhfs = "<input type=hidden value=2 name=yx_yhdyf><input type=radio checked value=1 name=yhfs>平邮:" + dr["yx_py"].ToString() + "元&nbsp;<input type=radio value=2 name=yhfs>快递:" + dr["yx_kd"].ToString() + "元";
                }
                else
                {
                    yhfs = "<input type=hidden value=1 name=yx_yhdyf>无邮费";
                }
            }
            dr.Close();
            dr.Dispose();
            Exsql.Open();
            // MAX returns one row even when nothing matches, holding NULL. DBNull.ToString() is
            // empty, so the listed price is kept unless a yx_reusercj value exists, in which case
            // that value replaces it.
            sql = "select max(yx_reusercj) from yx_paipai where yx_proid=" + proid + "";
            dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                if (dr[0].ToString() != null && dr[0].ToString() != "")
                {
                    proprice = Convert.ToDouble(dr[0]);
                }
            }
            // The offered price is the current price plus the yx_projjfd step. For example, a
            // highest value of 120 and a step of 5 give 125. The result is both shown on the page
            // and carried in the hidden dq_price input.
            cjprice = Convert.ToDouble(proprice) + Convert.ToDouble(projjfd);
            cjprice1 = "<input type=hidden name=dq_price value="+cjprice.ToString()+">";
            dr.Close();
            dr.Dispose();
            StringBuilder builder = new StringBuilder();
            DrabeTra_CMS CHP = new DrabeTra_CMS();
            global::RALTAFEN.Pages.ArticleCMS Art = new global::RALTAFEN.Pages.ArticleCMS();
            // The template passes run in a fixed order: static tags, then article user and HTML
            // tags, then this site's user, HTML and static tags. Only after that are the
            // page-specific placeholders replaced.
            html = CHP.GetAllTag("Basket_cj");//调用静态数据
            html = Art.GetUserTag(html);
            html = Art.ReplaceHtmlTag(html);
            html = CHP.GetUserTag(html);//调用动态数据
            html = CHP.ReplaceHtmlTag(html);
            html = CHP.GetStaticTag(html);
            // promes is inserted as markup, so its parts were encoded when it was built. The user
            // name, product name and id are encoded here; the numeric values need no encoding.
            html = html.Replace("{$yx_basket_shdz$}", promes);
            html = html.Replace("{$yx_basket_buy$}", HttpUtility.HtmlEncode(user));
            html = html.Replace("{$yx_basket_proname$}", HttpUtility.HtmlEncode(proname));
            html = html.Replace("{$yx_basket_price$}", proprice.ToString());
            html = html.Replace("{$yx_basket_jjprice$}", projjfd.ToString());
            html = html.Replace("{$yx_basket_cjprice$}", cjprice.ToString()+cjprice1.ToString());
            html = html.Replace("{$yx_basket_yhfs$}", yhfs);
            html = html.Replace("{$yx_id$}", HttpUtility.HtmlEncode(id));
            builder.Append(html);
            // The remaining layout placeholders are blanked, the page type is set to the
            // purchase-flow label, and the skin name is filled in.
            builder.Replace("{$Hope_Context$}", "");
            builder.Replace("{$Hope_Brand$}", "");
            builder.Replace("{$Hope_Type$}", "商品购买流程");
            builder.Replace("{$Hope_Skin$}", CHP.SitSkinName());
            Response.Write(builder.ToString());
        }
    }
}
