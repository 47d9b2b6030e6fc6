using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RALTAFEN.ProductPages;
using DrabeTra;
using System.Data.SqlClient;
using PetShop.Model;
using DrabeTraEmail;
using System.Text;

/// <summary>
/// Turns each cart item into an order row, reduces stock, mails the buyer and the seller, then
/// empties the cart.
/// </summary>
public class CartBasket_Next : System.Web.UI.Page
{
    private DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    private int yx_id;
    private int dwNum;
    private int Pnothide;
    private int news;
    private int checkd;
    private int yx_yhdyf;
    private int yhfs;
    private int userid;
    private int dz;
    private string BuyerNoteInfo = "";
    private int yx_userid;
    private double yx_price;
    private string yx_userproname = "";
    private string yx_userprotel = "";
    private string yx_userproaddress = "";
    private string yx_userpropost = "";
    private string yhjg = "";
    private string yx_userpromoble = "";
    private string sql = "";
    private string yx_productname = "";
    protected HtmlForm form1;

    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End stops the page, so nothing below runs without the login cookie.
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)  //检测登陆
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "Yx_VipLogin.aspx");
            Response.End();
        }
        else
        {
            // A cookie without CH_userid converts to 0.
            userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
        }



        if (Request["Pnothide"] != null && Request["Pnothide"] != "")
        {
            Pnothide = Convert.ToInt32(Request["Pnothide"]);
        }

        if (Request["news"] != null && Request["news"] != "")
        {
            news = Convert.ToInt32(Request["news"]);
        }
        if (Request["dz"] != null && Request["dz"] != "")
        {
            dz = Convert.ToInt32(Request["dz"]);
        }
        // A missing checkd converts to 0. Non-numeric text throws FormatException.
        checkd = Convert.ToInt32(Request["checkd"]);

        if (Request["BuyerNoteInfo"] != null && Request["BuyerNoteInfo"] != "")
        {
            BuyerNoteInfo = Request["BuyerNoteInfo"].ToString();
        }




        // When news is not 1, the delivery address comes from the form fields. When it is 1, the
        // address comes from saved row dz.
        if (news != 1)
        {
            if (Request["yx_userproname"] != null && Request["yx_userproname"] != "")
            {
                yx_userproname = Request["yx_userproname"].ToString();
            }
            if (Request["yx_userprotel"] != null && Request["yx_userprotel"] != "")
            {
                yx_userprotel = Request["yx_userprotel"].ToString();
            }
            if (Request["yx_userproaddress"] != null && Request["yx_userproaddress"] != "")
            {
                yx_userproaddress = Request["yx_userproaddress"].ToString();
            }
            if (Request["yx_userpropost"] != null && Request["yx_userpropost"] != "")
            {
                yx_userpropost = Request["yx_userpropost"].ToString();
            }
            if (Request["yx_userpromoble"] != null && Request["yx_userpromoble"] != "")
            {
                yx_userpromoble = Request["yx_userpromoble"].ToString();
            }
            checkd = Convert.ToInt32(Request["checkd"]);

            // When checkd is 1 the entered address is saved, with at most 10 per user. With 9
            // saved a 10th is added; with 10 nothing is added.
            if (checkd == 1)
            {
                sql = "select count(yx_id) from yx_promanger where yx_userid=" + userid + "";
                int coun = Exsql.YX_Execint(sql);
                if (coun < 10)
                {
                    sql = "insert into yx_promanger(yx_userid,yx_userproname,yx_userprotel,yx_userproaddress,yx_userpropost,yx_userpromoble) values('" + userid + "','" + yx_userproname.Replace("'", "''") + "','" + yx_userprotel.Replace("'", "''") + "','" + yx_userproaddress.Replace("'", "''") + "','" + yx_userpropost.Replace("'", "''") + "','" + yx_userpromoble.Replace("'", "''") + "')";
                    Exsql.YX_ExecSql(sql);
                }
                Exsql.Close();
            }
        }
        else
        {
            // Both the row id and the owner must match, so only the user's own saved address
            // loads. If no row matches, the fields stay empty and the order is still placed.
            sql = "select * from yx_promanger where yx_id=@p0 and yx_userid=@p1";
            Exsql.Open();
            SqlDataReader dr = Exsql.Re_dr(sql, dz, userid);
            if (dr.Read())
            {
                //用户信息表
                yx_userproname = dr["yx_userproname"].ToString();
                yx_userprotel = dr["yx_userprotel"].ToString();
                yx_userproaddress = dr["yx_userproaddress"].ToString();
                yx_userpropost = dr["yx_userpropost"].ToString();
                yx_userpromoble = dr["yx_userpromoble"].ToString();
            }
            dr.Close();
            dr.Dispose();
            Exsql.Close();
            Exsql.Open();
        }

        // A yx_yhdyf of 2 makes CartOrder take yhjg from returnyf with yhfs as the column choice.
        // Any other value stores "0".
        yx_yhdyf = Convert.ToInt32(Request["yx_yhdyf"]);
        yhfs = Convert.ToInt32(Request["yhfs"]);

        // The cart is cleared only after CartOrder returns. If CartOrder ends the response (empty
        // cart or a product not found), the cart is kept.
        CartOrder();

        Profile.ShoppingCart.Clear();
        Profile.Save();

        DrabeTra.DrabeTra_fc.Show_Msg("订购成功!", "vipuser/bought_commodity.aspx?start=1");

    }



    private void CartOrder()
    {
        string proname;
        int procount = 0;
        decimal sumprice = 0;
        string date = System.DateTime.Now.ToString();

        // Same login check as Page_Load, but this one sends the visitor to a different page.
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)  //检测登陆
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
        else
        {
            userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
        }

        string factor = "";

        #region//factor begin

        // One order number is shared by every row of this checkout: 17 digits of time down to the
        // millisecond, followed by the managed thread id.
        string RandomNum =
            System.DateTime.Now.ToString("yyyyMMddHHmmssfff")
            + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();


        StringBuilder sb = new StringBuilder();

        ICollection<CartItemInfo> cart = Profile.ShoppingCart.CartItems;
        if (cart.Count > 0)
        {

            #region/生成订单
            foreach (CartItemInfo item in cart)
            {
                yx_id = item.ProductId;
                proname = item.ProductName;
                procount = item.Quantity;
                // Line total. For example, a quantity of 3 at 12.50 gives 37.50.
                sumprice = (decimal)item.Quantity * item.Price;

                factor = "select yx_productname,yx_userid,yx_proprice from yx_product where yx_veri=1 and yx_id=" + yx_id + "";
                SqlDataReader dr = Exsql.Re_dr(factor);
                // The product must exist with yx_veri=1, or the whole request stops here. Items
                // handled earlier in the loop have already been inserted, their stock reduced and
                // their mails sent.
                if (dr.Read())
                {
                    // yx_userid is the seller. The stored price comes from the cart item, not from
                    // yx_price.
                    yx_userid = Convert.ToInt32(dr[1]);
                    yx_price = Convert.ToDouble(dr[2]);
                }
                else
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "CartList.aspx");
                    Response.End();
                }
                dr.Close();
                dr.Dispose();
                Exsql.Close();

                // returnyf and the commands below run on Exsql.con directly, so the connection is
                // opened again after Close.
                Exsql.Open();
                yhjg = yx_yhdyf == 2 ? returnyf(yx_id, yhfs) : "0";

                #endregion//factor closed


                sql = "insert into YX_OrderForm (YX_OrderFormID,yx_proid,yx_proname,yx_userid,yx_reuserid,YX_SumPrice," +
                    "YX_Sumcount,YX_OrderDate,YX_RGoodsUser,yx_userpromoble,YX_RGoodsTel,YX_RGoodsAddr,YX_RGoodsCode," +
                    "YX_RGoodsFY,YX_DGoodsType,YX_DGoodsPrice,YX_PaymentType,YX_PaymentPrice,YX_Ok,YX_OrderStart,yx_orderdis) values ";
                // YX_Ok and YX_OrderStart are always inserted as 1.
                sql = sql + " (@YX_OrderFormID,@yx_proid,@yx_proname,@yx_userid,@yx_reuserid,@YX_SumPrice,@YX_Sumcount,@YX_OrderDate," +
                    "@YX_RGoodsUser,@yx_userpromoble,@YX_RGoodsTel,@YX_RGoodsAddr,@YX_RGoodsCode,@YX_RGoodsFY,@YX_DGoodsType,@YX_DGoodsPrice,@YX_PaymentType,@YX_PaymentPrice,1,1,@yx_orderdis)";
                SqlCommand cmd = new SqlCommand(sql, Exsql.con);

                cmd.Parameters.Add(new SqlParameter("@YX_OrderFormID", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_OrderFormID"].Value = RandomNum;
                cmd.Parameters.Add(new SqlParameter("@yx_proid", SqlDbType.Int));
                cmd.Parameters["@yx_proid"].Value = yx_id;
                cmd.Parameters.Add(new SqlParameter("@yx_proname", SqlDbType.VarChar, 50));
                cmd.Parameters["@yx_proname"].Value = proname;
                cmd.Parameters.Add(new SqlParameter("@yx_userid", SqlDbType.Int));
                cmd.Parameters["@yx_userid"].Value = yx_userid;
                cmd.Parameters.Add(new SqlParameter("@yx_reuserid", SqlDbType.Int));
                cmd.Parameters["@yx_reuserid"].Value = userid;
                cmd.Parameters.Add(new SqlParameter("@YX_SumPrice", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_SumPrice"].Value = sumprice;
                cmd.Parameters.Add(new SqlParameter("@YX_Sumcount", SqlDbType.Int));
                cmd.Parameters["@YX_Sumcount"].Value = procount;
                cmd.Parameters.Add(new SqlParameter("@YX_OrderDate", SqlDbType.DateTime));
                cmd.Parameters["@YX_OrderDate"].Value = DateTime.Now;
                cmd.Parameters.Add(new SqlParameter("@YX_RGoodsUser", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_RGoodsUser"].Value = yx_userproname;
                cmd.Parameters.Add(new SqlParameter("@yx_userpromoble", SqlDbType.VarChar, 50));
                cmd.Parameters["@yx_userpromoble"].Value = yx_userpromoble;
                cmd.Parameters.Add(new SqlParameter("@YX_RGoodsTel", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_RGoodsTel"].Value = yx_userprotel;
                cmd.Parameters.Add(new SqlParameter("@YX_RGoodsAddr", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_RGoodsAddr"].Value = yx_userproaddress;
                cmd.Parameters.Add(new SqlParameter("@YX_RGoodsCode", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_RGoodsCode"].Value = yx_userpropost;
                cmd.Parameters.Add(new SqlParameter("@YX_RGoodsFY", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_RGoodsFY"].Value = BuyerNoteInfo;
                cmd.Parameters.Add(new SqlParameter("@YX_DGoodsType", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_DGoodsType"].Value = yx_yhdyf;
                // yhjg is text passed to a Float parameter. It is converted when the command
                // executes, so it must hold a number.
                cmd.Parameters.Add(new SqlParameter("@YX_DGoodsPrice", SqlDbType.Float));
                cmd.Parameters["@YX_DGoodsPrice"].Value = yhjg;
                cmd.Parameters.Add(new SqlParameter("@YX_PaymentType", SqlDbType.VarChar, 50));
                cmd.Parameters["@YX_PaymentType"].Value = 0;
                cmd.Parameters.Add(new SqlParameter("@YX_PaymentPrice", SqlDbType.Float));
                cmd.Parameters["@YX_PaymentPrice"].Value = 0;

                cmd.Parameters.Add(new SqlParameter("@yx_orderdis", SqlDbType.Int));
                cmd.Parameters["@yx_orderdis"].Value = Pnothide;

                cmd.ExecuteNonQuery();
                cmd.Dispose();

                #region//如果是有库存

                // Stock is reduced by the quantity with no floor. For example, 2 in stock and a
                // quantity of 3 leaves -1.
                sql = "update  YX_Product set YX_KcNum=YX_KcNum-" + procount + " where YX_ID=" + yx_id + "";
                SqlCommand cmd2 = new SqlCommand(sql, Exsql.con);
                cmd2.ExecuteNonQuery();
                cmd2.Dispose();
                #endregion
                DrabeTramail Hmail = new DrabeTramail();
                string fmsesever = "";
                string fmsename = "";
                string fmsepwd = "";
                string Buser = "";
                string MyTitle = "商品订购";
                string bMailCont = "";

                // If no row matches, Buser stays empty and sendmail is still called.
                sql = "select yx_useremail from yx_userinfo where yx_userid='" + userid + "'";
                Exsql.Close();
                Exsql.Open();
                dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    Buser = dr["yx_useremail"].ToString();
                }
                dr.Close();

                sql = "Select * from YX_WebInfo where YX_ID='1'";
                dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    fmsesever = dr["YX_Email_Server"].ToString();
                    fmsename = dr["yx_email_user"].ToString();
                    fmsepwd = dr["yx_email_pwd"].ToString();
                    bMailCont = dr["yx_buymail"].ToString();
                }
                dr.Close();

                // The buyer's mail gets the buyer id in {$usermail_username} and the seller id in
                // {$usermail_sellusername}. The seller's mail below swaps them.
                bMailCont = bMailCont.Replace("{$usermail_username}", userid.ToString());
                bMailCont = bMailCont.Replace("{$usermail_sellusername}", yx_userid.ToString());

                // Mails are sent once per cart item, not once per order.
                Hmail.sendmail(fmsesever, fmsename, fmsepwd, Buser, MyTitle, bMailCont);

                sql = "select u.yx_useremail from yx_userinfo as u inner join YX_Product as p on u.yx_userid=p.yx_userid where p.yx_id='" + yx_id + "'";
                dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    Buser = dr["yx_useremail"].ToString();
                }
                dr.Close();

                // Only the seller template is taken from this read. The server, user and password
                // from the earlier read of the same row are reused.
                sql = "Select * from YX_WebInfo where YX_ID=1";
                dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    bMailCont = dr["yx_sellmail"].ToString();
                }

                bMailCont = bMailCont.Replace("{$usermail_username}", yx_userid.ToString());
                bMailCont = bMailCont.Replace("{$usermail_sellusername}", userid.ToString());

                dr.Close();
                Hmail.sendmail(fmsesever, fmsename, fmsepwd, Buser, MyTitle, bMailCont);


                Exsql.Open();

                sql = "select yx_id from yx_orderform where yx_orderformid='" + RandomNum + "'";
                Exsql.YX_Execint(sql);
                Exsql.Close();
            }
            #endregion//把订单相关数据写进数据库

        }
        else
        {
            // Ends the response, so Page_Load does not reach the cart clearing or the success
            // message.
            DrabeTra.DrabeTra_fc.Show_Msg("您的购物车还没有商品", "CartList.aspx");
            Response.End();
        }

    }

    /// <summary>
    /// Returns column fs-1 of yx_py, yx_kd, yx_EMS, so fs must be 1 to 3 (fs 1 gives yx_py). Any
    /// other fs throws IndexOutOfRangeException. A missing product gives "0".
    /// </summary>
    private string returnyf(int id, int fs)
    {
        SqlCommand cmd = new SqlCommand("select yx_py,yx_kd,yx_EMS from yx_product where yx_id=@id", Exsql.con);
        cmd.Parameters.AddWithValue("@id", id);
        SqlDataReader dr = cmd.ExecuteReader();
        string value = dr.Read() ? dr[fs - 1].ToString() : "0";
        dr.Close();
        return value;
    }
}
