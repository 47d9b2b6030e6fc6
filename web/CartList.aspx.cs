/*
 * Shows and edits the logged-in visitor's shopping cart, which is held in the ASP.NET profile.
 * Page_Load first rejects requests that lack the login cookie. It then does one of three things:
 * handles a form action (delete or quantity edit) and answers with only the cart fragment; adds a
 * product named in the query string and redirects; or renders the full page from the Cartlist
 * template. ShoppingCartControl builds the cart markup used both inside that template and as the
 * answer to form actions. Each change is saved with Profile.Save before that markup is rebuilt, so
 * the fragment reflects it.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Text;
using DrabeTra;
using RALTAFEN.ProductPages;
using PetShop.Model;

public partial class CartList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without the cookie the request stops after the login prompt, and Response.End keeps the
        // cart code below from running.
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "../Yx_VipLogin.aspx");
            Response.End();
        }
        // Form actions and adds are handled only when IsPostBack is false, that is, for requests
        // the page does not recognise as its own WebForms postback.
        if (!IsPostBack)
        {
            ProfileCommon vProfile = new ProfileCommon();
            string addProductId = Request.QueryString["addItem"];

            // A non-blank Option field marks a call that wants only the cart fragment back: each
            // handler writes ShoppingCartControl output, and the request ends before the template
            // is rendered.
            if (Request.Form["Option"] != null && !Request.Form["Option"].Trim().Equals(string.Empty))
            {
                string vOption = Request.Form["Option"].Trim();
                switch (vOption)
                {
                    // SubmitOrders writes nothing, so its response is empty.
                    case "SubmitOrders":
                        {

                            break;
                        }
                    case "del":
                        {
                            // PI carries the product id to remove, as a string.
                            string pid = Request.Form["PI"].Trim();
                            DelShoppCart(pid);
                            break;
                        }
                    case "Edits":
                        {
                            // Both values arrive as strings, and ShoppCartMod takes the count
                            // first and the product id second.
                            string proIDs = Request.Form["proID"].Trim();
                            string counts = Request.Form["count"].Trim();
                            //修改购物车数量
                            ShoppCartMod(counts, proIDs);
                            break;
                        }
                }
                // Ending here keeps the full template page from being appended after the fragment
                // the handler already wrote.
                Response.End();
                return;
            }
            // After adding, the redirect drops addItem from the URL, so a browser refresh does not
            // add the same product again.
            if (!string.IsNullOrEmpty(addProductId))
            {
                vProfile.ShoppingCart.Add(addProductId);
                vProfile.Save();
                //刷新购物车
                Response.Redirect("~/CartList.aspx", true);
            }
        }
        //资源管理变量...
        string strsms = ""; 
        // The Cartlist template goes through the four DrabeTra_CMS passes before the page's own
        // placeholders are substituted.
        StringBuilder sb = new StringBuilder();
        DrabeTra_CMS cscn = new DrabeTra_CMS();
        strsms = cscn.GetAllTag("Cartlist");
        strsms = cscn.GetUserTag(strsms);
        strsms = cscn.ReplaceHtmlTag(strsms);
        strsms = cscn.GetStaticTag(strsms);
        sb.Append(strsms);
        // Context and brand placeholders are blanked on this page, and the cart markup replaces
        // {$CartList$}.
        sb.Replace("{$Hope_Context$}", "");
        sb.Replace("{$Hope_Brand$}", "");
        sb.Replace("{$Hope_Type$}", "购物车_");
        sb.Replace("{$Hope_Skin$}", cscn.SitSkinName());
        sb.Replace("{$CartList$}", ShoppingCartControl());
        // Clear drops anything buffered earlier in the request, so only the rendered template is
        // sent.
        Response.Clear();
        Response.Write(sb.ToString());
    }

    #region 购物车部分功能代码
    /// <summary>
    /// 删除购物车商品
    /// </summary>
    /// <param name="id"></param>
    private void DelShoppCart(string id)
    {
        // Removes the line by the id string as posted, saves, then writes the refreshed fragment
        // as the whole response.
        Profile.ShoppingCart.Remove(id.ToString());
        Profile.Save();
        Response.Write(ShoppingCartControl());
    }
    /// <summary>
    /// 清除所有购物车
    /// </summary>
    private void DelAllShopCart()
    {
        // Empties every line of the cart, saves, and writes the empty-cart fragment.
        Profile.ShoppingCart.Clear();
        Profile.Save();
        Response.Write(ShoppingCartControl());
    }
    /// <summary>
    /// 修改购物车数量
    /// </summary>
    /// <param name="ProCouert">数量</param>
    /// <param name="ProID">商品编号</param>
    private void ShoppCartMod(string ProCouert,string ProID)
    {
        // Sets a cart line's quantity, capped by stock. The count is cleaned by InputText (at most
        // 10 characters) and parsed. A count that fails to parse changes nothing, but the cart is
        // still saved and written back.
        YX_sql sqlexce = new YX_sql(); 
        int couert = 0;
        if (int.TryParse(InputText(ProCouert,10),out couert))
        {
            // Positive counts are checked against YX_KcNum. With a stock of 5, a count of 3 sets
            // 3, a count of 5 sets 5, and a count of 7 leaves the line unchanged.
            if (couert > 0)
            {
                int conunet = 0;
                int proid = 0;
                // A non-numeric id parses to 0. If no row with yx_veri=1 matches, stock stays 0
                // and neither branch below sets a quantity.
                int.TryParse(ProID, out proid);
                string selcommtext =
                    "select YX_KcNum from yx_product where yx_veri=1 and yx_id=" + proid + "";
                SqlDataReader dr = sqlexce.Re_dr(selcommtext);
                if (dr.Read())
                {
                    conunet = Convert.ToInt32(dr["YX_KcNum"].ToString());
                }
                // The reader and connection are closed before the cart is touched.
                dr.Close();
                sqlexce.Close();
                if (conunet > couert)
                {
                    Profile.ShoppingCart.SetQuantity(ProID, couert);
                }
                else if (conunet == couert)
                {
                    Profile.ShoppingCart.SetQuantity(ProID, conunet);
                }
            }
            else if (couert <= 0)
            {
                // A count of zero or below removes the line, using the id string as posted rather
                // than the parsed number.
                Profile.ShoppingCart.Remove(ProID);
            }

        }
        Profile.Save();
        Response.Write(ShoppingCartControl());
        
    }
    /// <summary>
    /// 过滤字符串中不安全的字符
    /// </summary>
    /// <param name="text"></param>
    /// <param name="maxLength"></param>
    /// <returns></returns>
    public static string InputText(string text, int maxLength)
    {
        // The text must be non-null because Trim runs first, and blank text gives an empty string.
        // Truncation happens before the regex passes, so the result can be shorter than maxLength.
        // Quote doubling comes last, so the result can also be longer: ten single quotes with
        // maxLength 10 become twenty.
        text = text.Trim();
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        if (text.Length > maxLength)
            text = text.Substring(0, maxLength);

        // Collapses any run of two or more whitespace characters, so "a   b" becomes "a b".
        text = Regex.Replace(text, "[\\s]{2,}", " ");	//two or more spaces
        // Break and paragraph tags become newlines before the general tag strip removes everything
        // else in angle brackets.
        text = Regex.Replace(text, "(<[b|B][r|R]/*>)+|(<[p|P](.|\\n)*?>)", "\n");	//<br>
        text = Regex.Replace(text, "(\\s*&[n|N][b|B][s|S][p|P];\\s*)+", " ");	//&nbsp;
        text = Regex.Replace(text, "<(.|\\n)*?>", string.Empty);	//any other tags
        // Single quotes are doubled, the escaping that SQL string literals use.
        text = text.Replace("'", "''");
        return text;

    }
    #endregion
    //购物车显示
    public string ShoppingCartControl()
    {
        // Builds the markup from Profile.ShoppingCart.CartItems. Each item gets one ul row,
        // followed by a footer with the delete button and navigation links. An empty cart instead
        // gets a notice with a link back to Default.aspx.
        StringBuilder sb = new StringBuilder();
        ICollection<CartItemInfo> cartitems = Profile.ShoppingCart.CartItems;
        if (cartitems.Count > 0)
        {
            sb.Append("<div id=\"ShopInfo\">");
            foreach (CartItemInfo cartitem in cartitems)
            {
                sb.Append("<ul class=\"shop4\">");
                // The checkbox value is the product id, so checked rows can be collected on the
                // client by the name ShoppCartID.
                sb.Append("<li class=\"shop4-1\"><input type=\"checkbox\" name=\"ShoppCartID\" value=\"" + cartitem.ProductId + "\"></li>");
                sb.Append("<li class=\"shop4-2\"><img src=\"" + new DrabeTra_CMS().Hope_SitUrl + cartitem.Image + "\" width=\"83px\" height=\"60px\"></li>");
                sb.Append("<li class=\"shop4-3\">" + HttpUtility.HtmlEncode(cartitem.ProductName) + "</li>");
                sb.Append("<li class=\"shop4-4\"><span style=\"color:#FF6600; font-weight:700\">" + cartitem.Price + "</span></li>"
                        + "<li class=\"shop4-8\"><span style=\"color:#FF6600; font-weight:700\">");
                string str = "";
                // The points cell stays blank when NeedIntegral is 0.
                if ((cartitem.NeedIntegral).ToString() != "0")
                {
                    str=(cartitem.NeedIntegral).ToString();
                }
                sb.Append("" + str+ "</span></li>");
                // Leaving the quantity box calls the client function UpdataShoppCart with the new
                // value and the product id.
                sb.Append("<li class=\"shop4-6\"><input type=\"text\" style=\"width:36px\" value=\"" + cartitem.Quantity + 
                    "\" onBlur=\"UpdataShoppCart(this.value,'" + cartitem.ProductId + "')\"></input></li>");
                // The line total is Price times Quantity, so a price of 12.50 with quantity 3
                // shows 37.50.
                sb.Append("<li class=\"shop4-7\"><span style=\"color:#FF6600; font-weight:700\">" 
                    + Convert.ToDecimal(cartitem.Price) * Convert.ToInt32(cartitem.Quantity) + "</span></li>");
                sb.Append("</ul>");
            }
            sb.Append("</div>");
            sb.Append("<ul class=\"shop5\">");
            sb.Append("<li>");
            sb.Append("<input type=\"button\" value=\"删除\" onclick=\"AbuthDle()\" /></li>");
            sb.Append("<li style=\"text-align:right;width:90%\"><a href=\"Default.aspx\">");
            // The CartBasket link is built from the site URL, while the Default.aspx link is
            // relative.
            sb.Append("<img src='images/shop_bt2.jpg' border=\"0\"></a>&nbsp;&nbsp;<a href=\""
                                + new DrabeTra_CMS().Hope_SitUrl + "CartBasket.aspx\"><img src='images/shop_bt3.jpg' border=\"0\"></a></li>");
            sb.Append("</ul>");
        }
        else
        {
            sb.Append("<br><br><div style=\"height:24px;width:100%; text-align:center;float:right\">您的购物车还没有商品，请<a href='Default.aspx'>返回</a>购买商品</span></div>");
        }
        return sb.ToString();
    }
}
