/*
 * Adds the product given by the addItem query value to the logged-in user's profile cart, unless
 * that user is also the product's seller. It then shows the cart's line count and money total in
 * two labels. Every refusal is written as a script that calls window.parent.closeWithIframe, so
 * the page runs inside a frame of another page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using PetShop.Model;
using DrabeTra;
using RALTAFEN.ProductPages;
using System.Data.SqlClient;
public partial class Comm_ShoppingCart : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;


    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing addItem value is null, and Convert.ToInt32 turns that into 0 in the seller
        // query.
        string proid = Request.QueryString["addItem"];
        

        if (Request.Cookies[ProductCMS.GetCookieName()] != null)
        {
            int userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
            
            //先判断是不是购买自己的商品，应该是不能购买自己的物品！
            string sellid = "";
            YX_sql Exsql = new YX_sql();
            string sellidsql = "select YX_Userid from YX_Product where YX_ID=" + Convert.ToInt32(proid) + "";
            SqlDataReader dr = Exsql.Re_dr(sellidsql);
            // If no product row matches, sellid stays empty and Convert.ToInt32("") throws
            // FormatException on the next check.
            if (dr.Read())
            {
                 sellid = dr["YX_Userid"].ToString();
            }
            if (Convert.ToInt32(sellid) == userid)
            {
                Response.Write("<script>alert('你不能购买自己的商品！');window.parent.closeWithIframe()</script>");
                // The first Response.End throws to end the request, so the lines after it in this
                // block do not run.
                Response.End();
                Response.End();
                return;
            }
            Profile.ShoppingCart.Add(proid);
            // The profile is saved before the count, so the added item is persisted even if
            // rendering fails.
            Profile.Save();
            ShoppingCartControl();
        }
        else
        {
            Response.Write("<script>alert('你还没有登录，请登录');window.parent.closeWithIframe()</script>"); Response.End();
        }

    }

    #region SetShoppingCart取得購物車的內容
    public void ShoppingCartControl()
    {
        int qty = 0;
        decimal toatlMoney = 0;
        StringBuilder Shopfanhui = new StringBuilder();
        ICollection<CartItemInfo> items = Profile.ShoppingCart.CartItems;
        // An empty cart leaves both labels at their markup defaults.
        if (items.Count > 0)
        {
            Shopfanhui.Append("<div id=\"ShopInfo\">");
            foreach (CartItemInfo item in items)
            {
                // qty counts cart lines, not units. Two lines with quantities 3 and 1 give 2.
                qty += 1;
                // Lines priced 10.00 × 3 and 5.00 × 1 give a total of 35.00.
                toatlMoney = toatlMoney + Convert.ToDecimal(item.Price) * Convert.ToInt32(item.Quantity);

            }
            Label1.Text = qty.ToString();
            Label2.Text = toatlMoney.ToString();
        }
      

    }
    #endregion
}
