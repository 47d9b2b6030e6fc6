/*
 * Renders the purchase-confirmation page for one product. Page_Load requires a login cookie, reads
 * the buyer's saved delivery addresses and the product row, and builds HTML fragments for address
 * entry, shipping choice and the purchase limit. It then substitutes those fragments into the
 * "Basket" template and writes the result. Only the first request renders anything; a postback
 * writes nothing from this code. The product id comes from the YX_ID request value captured when
 * the page object is constructed, and stored text placed into markup mostly passes through
 * HtmlText first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using DrabeTra;
using Discuz.Forum;
using RALTAFEN.Pages;

    public partial class Basket : System.Web.UI.Page
    {
        /// <summary>
        /// Buyer id taken from the login cookie in Page_Load; it selects the saved addresses and
        /// blocks buying one's own product.
        /// </summary>
        public int userid;
        /// <summary>
        /// Shared database helper used for the address count and both data readers.
        /// </summary>
        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
        /// <summary>
        /// Raw YX_ID value, read while the page is being constructed. It is parsed to an int only
        /// for the product query, but it is echoed, encoded, into the hidden yx_id field.
        /// </summary>
        string id = System.Web.HttpContext.Current.Request["YX_ID"];
        double dz = 10;

        protected void Page_Load(object sender, EventArgs e)
        {

           
            // A missing cookie means the visitor is not logged in. Response.End after the message
            // stops the request, so no later step runs.
            if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] == null)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "Yx_VipLogin.aspx");
                Response.End();
            }
            else
            {
                // Convert.ToInt32 turns a missing CH_userid value (null) into 0 and throws on
                // non-numeric text.
                userid = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
                


            }
            // These hold the template replacements. Any branch that leaves one unset replaces its
            // placeholder with an empty string.
            string yx_user = "";
            string yx_productname = "";
            string yx_proprice = "";
            string yx_yhdyf = "";
            string buy_shdz = "";
            string yx_gmxz = "";
            string yx_gmcount="";
            if (!IsPostBack)
            {
               
                
                    // The count decides the layout: with saved addresses, show a radio list and a
                    // hidden new-address form; otherwise, show the form open.
                    int tcount = Exsql.YX_Execint("select count(yx_id) from yx_promanger where yx_userid=" + userid + "");
                    string ssql = "select * from yx_promanger where yx_userid=" + userid + "";
                    System.Data.SqlClient.SqlDataReader dr_shdz = Exsql.Re_dr(ssql);
                    string yx_userproname = "";
                    string yx_userpromoble = "";
                    string yx_userprotel = "";

                    string yx_userproaddress = "";
                    string yx_userpropost = "";
                    // Each saved address becomes a radio named dz. Picking a radio hides the xs
                    // form and sets hidden news to 1, while the new-address image shows the form
                    // and sets news to 0.
                    if (tcount > 0)
                    {
                        buy_shdz = "<tr><td width=18% align=right valign=top >选择收货地址：</td><td align=left class=desc><img onclick=document.getElementById('xs').style.display='';document.getElementById('news').value='0'; style='cursor:hand' src=images/new_address.gif>";
                        while (dr_shdz.Read())
                        {
                            // Every radio is written as checked, and in a radio group the last one
                            // rendered ends up selected.
                            buy_shdz = buy_shdz + "<div style='color:#808080;font-size:14px'><input type=radio onclick=document.getElementById('xs').style.display='none';document.getElementById('news').value='1'; checked name=dz value=" + Convert.ToInt32(dr_shdz["yx_id"]) + ">" + HtmlText(Convert.ToString(dr_shdz["yx_userproname"])) + ";" + HtmlText(dr_shdz["yx_userpromoble"].ToString()) + "/" + HtmlText(dr_shdz["yx_userprotel"].ToString()) + ";" + HtmlText(dr_shdz["yx_userproaddress"].ToString()) + ";(" + HtmlText(dr_shdz["yx_userpropost"].ToString()) + ")</div>";
                            // These are overwritten on each row, so after the loop they hold the
                            // last address, which prefills the new-address inputs.
                            yx_userproname = Convert.ToString(dr_shdz["yx_userproname"]);
                            yx_userpromoble = Convert.ToString(dr_shdz["yx_userpromoble"]);
                            yx_userprotel = Convert.ToString(dr_shdz["yx_userprotel"]);
                            yx_userproaddress = Convert.ToString(dr_shdz["yx_userproaddress"]);
                            yx_userpropost = Convert.ToString(dr_shdz["yx_userpropost"]);


                        }
                        buy_shdz = buy_shdz + "</td></tr>";
                        // With saved addresses, the form starts hidden and news starts at 1.
                        buy_shdz = buy_shdz + "<tr><td colspan=2><div id=xs style='display:none'><table><tr><td width=18% align=right valign=top>收货人姓名：</td><td align=left class=desc><input name=news value=1 id=news type=hidden size=80 maxlength=100/><input value='" + HtmlText(yx_userproname) + "' dataType=Chinese msg=收货人姓名只能为中文 name=yx_userproname id=Precvinfo size=80 maxlength=100/>";
                    }
                    else
                    {
                        // Without saved addresses, the form is visible, news is 0, and the prefill
                        // values are still empty.
                        buy_shdz = buy_shdz + "<tr><td colspan=2><div id=xs><table><tr><td width=18% align=right valign=top>收货人姓名：</td><td align=left class=desc><input name=news value=0 id=news type=hidden size=80 maxlength=100/><input dataType=Chinese value='" + HtmlText(yx_userproname) + "' msg=收货人姓名只能为中文 name=yx_userproname id=Precvinfo size=80 maxlength=100/>";
                    }
                    buy_shdz = buy_shdz + "</td></tr>";
                    // The phone, mobile, address and postcode rows below are emitted in both
                    // branches.
                    buy_shdz = buy_shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >联系电话：</td><td align=left class=desc>";
                    buy_shdz = buy_shdz + "<input name=yx_userprotel id=yx_userprotel size=80 value='" + HtmlText(yx_userprotel) + "' dataType=Phone msg=请填写正确的电话号码 maxlength=100/><br>参照格式:000-00000000</td></tr>";
                    buy_shdz = buy_shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >联系手机：</td><td align=left class=desc>";
                    buy_shdz = buy_shdz + "<input name=yx_userpromoble id=yx_userpromoble size=80 value='" + HtmlText(yx_userpromoble) + "'  maxlength=100 dataType=Mobile msg=请填写正确的手机号码 /></td></tr>";
                    buy_shdz = buy_shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >详细收货地址：</td><td align=left class=desc>";
                    buy_shdz = buy_shdz + "<input name=yx_userproaddress id=yx_userproaddress size=80 value='" + HtmlText(yx_userproaddress) + "' maxlength=100 dataType=Require msg=请填写详细收货地址>";
                    buy_shdz = buy_shdz + "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top >邮政编码：</td>";
                    buy_shdz = buy_shdz + "<td align=left class=desc><input name=yx_userpropost id=yx_userpropost  value='" + HtmlText(yx_userpropost) + "' size=80 maxlength=100 dataType=Zip msg=请填写正确的邮政编码>";
                    buy_shdz = buy_shdz + "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top></td>";
                    // Closes the xs div and table opened by either branch, adds the "save as
                    // common address" checkbox, and carries the product id back as hidden yx_id.
                    buy_shdz = buy_shdz + "<td align=left class=desc><div style=color:#808080><input type=checkbox value=1 name=checkd />保存为常用地址</div></td></tr></table></div></td></tr><input type=hidden value='" + HtmlText(id) + "' name=yx_id>";
                  
                    // The address reader is closed before the product reader is opened.
                    dr_shdz.Close();
                    dr_shdz.Dispose();
                    int productId;
                    // TryParse leaves productId at 0 when YX_ID is missing or non-numeric, and the
                    // query then normally finds no row.
                    int.TryParse(id, out productId);
                    // Only verified products (yx_veri=1) are matched, joined to the seller's user
                    // record to get the seller name.
                    string ssql_product = "select yx_user,yx_product.yx_id,yx_product.YX_AddTime,yx_product.YX_proyxq,yx_product.yx_userid,yx_productname,yx_proprice,yx_yhdyf,yx_py,yx_kd,yx_EMS,yx_gmcount,yx_kcnum from yx_product inner join yx_userinfo on yx_product.yx_userid=yx_userinfo.yx_userid where yx_veri=1 and yx_id=" + productId + "";
                    System.Data.SqlClient.SqlDataReader dr_product = Exsql.Re_dr(ssql_product);
                    if (dr_product.Read())
                    {
                        // The buyer and the seller are the same user, so the request stops here.
                        if (userid == Convert.ToInt32(dr_product["yx_userid"]))
                        {
                            DrabeTra.DrabeTra_fc.Show_Msg("你不能购买自已的商品");
                            Response.End();
                        }
                        DrabeTra.SolsaLio_Product chp = new DrabeTra.SolsaLio_Product();
                        // Getprosj receives the add time and the validity value; a negative result
                        // is treated as expired and stops the request.
                        int tsj = chp.Getprosj(dr_product["YX_AddTime"].ToString(), Convert.ToInt32(dr_product["YX_proyxq"]));
                        if (tsj < 0)
                        {
                            DrabeTra.DrabeTra_fc.Show_Msg("此商品已经过期，不能再进行交易");
                            Response.End();
                        }
                        yx_user = dr_product["yx_user"].ToString();
                        yx_productname = dr_product["yx_productname"].ToString();
                        yx_proprice = dr_product["yx_proprice"].ToString();
                        // A value of 2 means the buyer pays postage: the buyer chooses among three
                        // radios (surface mail, express, EMS) with their prices, and surface mail
                        // is preselected. Any other value shows "no postage". The hidden yx_yhdyf
                        // sends the mode back.
                        if (Convert.ToInt32(dr_product["yx_yhdyf"]) == 2)
                        {
                            yx_yhdyf = "<input type=hidden value=2 name=yx_yhdyf><input type=radio checked value=1 name=yhfs>平邮:" + dr_product["yx_py"].ToString() + "元&nbsp;<input type=radio value=2 name=yhfs>快递:" + dr_product["yx_kd"].ToString() + "元<input type=radio value=3 name=yhfs>EMS:" + dr_product["yx_EMS"].ToString() + "元";
                        }
                        else
                        {
                            yx_yhdyf = "<input type=hidden value=1 name=yx_yhdyf>无邮费";
                        }
                        // yx_gmcount 0 means no per-order cap, so stock is the limit. Otherwise
                        // the smaller value applies. Examples: cap 0 and stock 5 gives 5; cap 3
                        // and stock 5 gives 3; cap 3 and stock 2, or 3 and 3, gives the stock.
                        if (Convert.ToInt32(dr_product["yx_gmcount"]) == 0)
                        {
                            if (Convert.ToInt32(dr_product["yx_kcnum"]) > 0)
                            {
                                yx_gmxz = "你最多可以购买" + Convert.ToInt32(dr_product["yx_kcnum"]) + "个商品";
                              
                                yx_gmcount = dr_product["yx_kcnum"].ToString();
                            }
                            else
                            {
                                // Unlike the checks above, no Response.End follows, so the page
                                // still renders with empty limit text and count.
                                DrabeTra.DrabeTra_fc.Show_Msg("已经没有库存");
                            }
                        }
                        else
                        {
                            if (Convert.ToInt32(dr_product["yx_kcnum"]) > Convert.ToInt32(dr_product["yx_gmcount"]))
                            {
                                yx_gmxz = "你最多可以购买" + Convert.ToInt32(dr_product["yx_gmcount"]) + "个商品";
                                yx_gmcount = dr_product["yx_gmcount"].ToString();
                            }
                            else
                            {
                                yx_gmxz = "你最多可以购买" + Convert.ToInt32(dr_product["yx_kcnum"]) + "个商品";
                                yx_gmcount =dr_product["yx_kcnum"].ToString();
                            }
                        }
                    }
                    else
                    {
                        // No Response.End follows either, so the template still renders, with
                        // empty product fields.
                        DrabeTra.DrabeTra_fc.Show_Msg("不存在该商品");
                    }
                    dr_product.Close();
                    dr_product.Dispose();
                
                StringBuilder sb = new StringBuilder();
                DrabeTra.DrabeTra_CMS chcms = new DrabeTra.DrabeTra_CMS();
                RALTAFEN.Pages.ArticleCMS chp_articcms = new RALTAFEN.Pages.ArticleCMS();
                // The template passes through article tags, then CMS tags and static tags, in this
                // order. The basket placeholders are substituted after all tag passes.
                string userfile = chcms.GetAllTag("Basket");//加载模板文件

                userfile = chp_articcms.GetUserTag(userfile);
                userfile = chp_articcms.ReplaceHtmlTag(userfile);
                userfile = chcms.GetUserTag(userfile);
                userfile = chcms.ReplaceHtmlTag(userfile);
                userfile = chcms.GetStaticTag(userfile);
           
                // The address block is inserted as built. Price, shipping and limit text go in
                // without HtmlText, and names are encoded.
                userfile = userfile.Replace("{$yx_basket_shdz$}", buy_shdz);
                userfile = userfile.Replace("{$yx_basket_buy$}", HtmlText(yx_user));
                userfile = userfile.Replace("{$yx_basket_proname$}", HtmlText(yx_productname));
                userfile = userfile.Replace("{$yx_basket_price$}", yx_proprice);
                userfile = userfile.Replace("{$yx_basket_yhfs$}", yx_yhdyf);
                userfile = userfile.Replace("{$yx_basket_gmxz$}", yx_gmxz);
                userfile = userfile.Replace("{$yx_basket_gmcount$}", yx_gmcount);
                // The remaining site-wide placeholders are replaced on the builder.
                sb.Append(userfile);
                // -----------------------公司自适应替换------------------------
                sb.Replace("{$Hope_Context$}", HtmlText(yx_productname));
                sb.Replace("{$Hope_Brand$}", "");
                sb.Replace("{$Hope_Type$}", "-确认购买-");
                sb.Replace("{$Hope_Skin$}", chcms.SitSkinName());
                //-------------------------------------------------------------
                Response.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Null becomes an empty string. Any apostrophe left after HtmlEncode becomes &amp;#39;,
        /// because values are placed inside single-quoted attributes such as value='...'.
        /// </summary>
        private static string HtmlText(string value)
        {
            return HttpUtility.HtmlEncode(value ?? "").Replace("'", "&#39;");
        }

       
    }
