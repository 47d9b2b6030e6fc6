/*
 * Turns the shopping cart into a stored order across two requests. A request with flag Add copies
 * the profile cart into the session table myCartTable, works out the goods total, weight and
 * delivery fee from the product and delivery tables, keeps the joined form values in Session
 * TempArr, and renders the OrderOk template as a confirmation page. A later request with flag
 * SaveOrder runs AddOrder, which reads both session values from that earlier step to write the
 * order lines, the order header and the stock changes, then clears the carts and redirects. Both
 * flows use the page's single exsql wrapper for database access.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class OrderOk : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every database method here: weight, ps, ps2 and AddOrder call Open on it, and
    /// dtable uses its connection as AddOrder has left it open.
    /// </summary>
    YX_sql exsql = new YX_sql();
    /// <summary>
    /// Read from the request when the page object is constructed, before Page_Load runs.
    /// </summary>
    string order          = System.Web.HttpContext.Current.Request["order"];

    /// <summary>
    /// Filled only by the Add flow: d1–d6 are posted form fields, d7 the goods total, d8 the
    /// payment choice, d9 the delivery label with fee, d10 the cart weight, d11 the total with
    /// delivery and d13 the delivery id.
    /// </summary>
    public string d1;
    public string d2;
    public string d3;
    public string d4;
    public string d5;
    public string d6;
    public string d7;
    public string d8;
    public string d9;
    public string d10;
    public string d11;
    public string d12;
    public string id;
    public string d13;
    /// <summary>
    /// 页面加载
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The flag is compared with each value separately, so one request runs either the save or
        // the confirmation flow, never both.
        if (Request["flag"] == "SaveOrder")
        { AddOrder(); }
        if (Request["flag"] == "Add")
        {
            // A missing key means no choice was posted, and Response.End stops the request so
            // nothing below runs.
            if (Request.Form["1_rid"] == null)
            {
                DrabeTra_fc.Show_Msg("请选择支付方式！");
                Response.End();
            }

            if (Request["2_rid"] == null)
            {
                DrabeTra_fc.Show_Msg("请选择货运方式！");
                Response.End();
            }
            // These column names are the ones HtmlBind, sumprice, weight and AddOrder later read
            // by name.
            DataTable cart = new DataTable("myCartTable");
            foreach (string c in "YX_ProID,YX_ProName,YX_Price,ZK,YX_ShopPrice,YX_OrderProNum,TotalPrice".Split(','))
            {
                cart.Columns.Add(c);
            }
            foreach (PetShop.Model.CartItemInfo item in new PetShop.Model.ProfileCommon().ShoppingCart.CartItems)
            {
                // ZK is fixed at 1 and YX_ShopPrice copies Price, so TotalPrice is Price times
                // Quantity; for example, 2 items at 15 give 30.
                cart.Rows.Add(item.ProductId, item.ProductName, item.Price, 1, item.Price, item.Quantity, item.Price * item.Quantity);
            }
            // An empty profile cart leaves any earlier myCartTable in the session unchanged, so
            // sumprice below can still see older rows.
            if (cart.Rows.Count > 0)
            {
                Session["myCartTable"] = cart;
            }
            d1 = Request["shr"];
            d2 = Request["Post"];
            d3 = Request["Email"];
            d4 = Request["Tel"];
            d5 = Request["addr"];
            d6 = Request["BZ"];
            d7 = sumprice();
            // sumprice returns an empty string when there is no cart table or it has no rows,
            // which is treated here as an empty cart.
            if (d7 == "")
            {
                DrabeTra_fc.Show_Msg("请选择商品", "Default.aspx");
                Response.End();
            }
            d8 = Request.Form["1_rid"];
            // d9 is the text label from ps and d11 uses the number from ps2; both apply the same
            // fee rule to the same weight, so a change to one must be made in the other. Each
            // weight call runs its own query.
            d9 = ps(Convert.ToInt16(Request.Form["2_rid"]), weight((DataTable)Session["myCartTable"]));
            d13 = Request.Form["2_rid"];
            // For example, a goods total of "100.5" and a fee of 20 give d11 = "120.5".
            d11 = Convert.ToString(Convert.ToDouble(d7) + ps2(Convert.ToInt16(d13), weight((DataTable)Session["myCartTable"])));
            d10 = Convert.ToString(weight((DataTable)Session["myCartTable"]));

            // AddOrder reads TempArr by position (0 as d1, 6 as d7, 7 as d8, 10 as d13, 11 as
            // d11), so this field order must stay in step with those indexes.
            string str = d1 + "|" + d2 + "|" + d3 + "|" + d4 + "|" + d5 +
                         "|" + d6 + "|" + d7 + "|" + d8 + "|" + d9 + "|" + d10 + "|" + d13 + "|" + d11;


            string[] sz = DrabeTra_fc.ret_Power(str);
            Session["TempArr"] = sz;
            string str_Connect = "";
            string str_template = "";
            DrabeTra_CMS DrabeTra = new DrabeTra_CMS();
            RALTAFEN.Pages.ArticleCMS cc = new RALTAFEN.Pages.ArticleCMS();
            System.Text.StringBuilder str_sb = new System.Text.StringBuilder();
            // The template is fetched by its name and passed through the tag steps in this order
            // before the order placeholders are filled.
            str_Connect = DrabeTra.GetAllTag("OrderOk");
            str_Connect = cc.GetUserTag(str_Connect);
            str_Connect = cc.ReplaceHtmlTag(str_Connect);
            try
            {
                str_Connect = DrabeTra.GetUserTag(str_Connect);
                str_Connect = DrabeTra.ReplaceHtmlTag(str_Connect);
                str_Connect = DrabeTra.GetStaticTag(str_Connect);
                str_sb.Append(str_Connect);
                // Values typed by the user are HTML-encoded, while the computed d7, d9, d10 and
                // d11 are inserted as built.
                str_sb.Replace("{$Hope_Pro_Shr$}", HttpUtility.HtmlEncode(d1));
                str_sb.Replace("{$Hope_Pro_Post$}", HttpUtility.HtmlEncode(d2));
                str_sb.Replace("{$Hope_Pro_Email$}", HttpUtility.HtmlEncode(d3));
                str_sb.Replace("{$Hope_Pro_Tel$}", HttpUtility.HtmlEncode(d4));
                str_sb.Replace("{$Hope_Pro_Addr$}", HttpUtility.HtmlEncode(d5));
                str_sb.Replace("{$Hope_Pro_BZ$}", HttpUtility.HtmlEncode(d6));
                str_sb.Replace("{$Hope_ProSumPrice$}", d7);
                str_sb.Replace("{$Hope_ProFKFS$}", HttpUtility.HtmlEncode(d8));
                str_sb.Replace("{$Hope_ProPSFS$}", d9);
                str_sb.Replace("{$Hope_ProWeight$}", d10);
                str_sb.Replace("{$Hope_ProSumMonye$}", d11);
                str_template = HtmlBind(ViewShoppingCart());
                str_sb.Replace("{$Hope_ShopeCart$}", str_template);
            }
            catch (Exception me)
            {
                // The message is written before the page, and any placeholders not yet replaced
                // stay in the output.
                Response.Write(me.Message);
            }

            // Done outside the try so the skin name is filled in even after an exception.
            str_sb.Replace("{$Hope_Skin$}", DrabeTra.SitSkinName());
            Response.Write(str_sb.ToString());

        }

    }
    /// <summary>
    /// 查看购物车
    /// </summary>
    /// <returns></returns>
    public DataTable ViewShoppingCart()
    {
        // Returns the session cart itself when present, otherwise a new empty table, so HtmlBind
        // always gets a table to loop over.
        DataTable ShoppingCartTable = new DataTable("nowCartTable");
        if (Session["myCartTable"] != null)
        {
            ShoppingCartTable = (DataTable)Session["myCartTable"];
        }
        return ShoppingCartTable;
    }

/// <summary>
/// 累积重量
/// </summary>
/// <param name="newTable"></param>
    private Double weight(DataTable newTable)
    {
        // Returns 0 for a null table; otherwise it returns the summed YX_ProWeight of the products
        // whose ids are in the cart.
        Double tweight = 0;
        if (newTable != null)
        {
            int row = newTable.Rows.Count;
            int i=0;
            string shopde = "";
            string sqlweight = ""; ;
            DataRow myRow;
            for (i = 0; i < row; i++)
            {
                myRow = newTable.Rows[i];
                // Two rows with ids 3 and 7 give "3,7,", and the next lines drop the trailing
                // comma to get "3,7".
                shopde += myRow["YX_ProID"].ToString() + ",";
            }
            int kk = shopde.Length - 1;
            string shopde2 = shopde.Substring(0, kk);
            if (shopde2 == ",")
            {
                shopde2 = shopde2.Substring(0, kk);
            }
            exsql.Open();
            // IN matches each product once, so the sum holds one weight per distinct product and
            // is not multiplied by YX_OrderProNum.
            sqlweight = "select sum(YX_ProWeight) from YX_Product where YX_ID in ("+
                shopde2+") ";
            tweight = Convert.ToDouble(exsql.YX_Execint(sqlweight));
        }
        return tweight;
    }

/// <summary>
/// 更具配送方式 加权重所得的快递费
/// </summary>
/// <param name="typeclass"></param>
    private string ps(int typeclass, Double weight)
    {
        // Returns an empty string when no delivery row has YX_ID equal to typeclass.
        string a = "";
        Double qd = 0;
        Double chong = 0;
        exsql.Open();
        string sql = "select * from YX_Matches where YX_ID=" + typeclass;
        SqlDataAdapter mydapter2 = new SqlDataAdapter(sql, exsql.con);
        DataSet ds2 = new DataSet();
        mydapter2.Fill(ds2, "Tab2");
        DataTable DT2 = ds2.Tables["Tab2"];
        if (DT2.Rows.Count > 0)
        {
            DataRow myRow = DT2.Rows[0];
            qd = Convert.ToDouble(myRow["YX_QdWeight"]);
            // Below the base weight the fee is just YX_Qdprice; otherwise the excess is charged at
            // YX_XFDW per unit. With base weight 1, base price 10, rate 5 and weight 3, the fee is
            // 10 + 5 × 2 = 20.
            if (weight - qd < 0)
            {
                 a = myRow["YX_DowryType"].ToString() + "(" + myRow["YX_Qdprice"].ToString() + "元)";
            }
            else
            {
                chong = weight - qd;
                Double cmoney = Convert.ToDouble(myRow["YX_XFDW"]) * chong;
                Double mypal = cmoney + Convert.ToDouble(myRow["YX_Qdprice"]);
                // The label is the delivery type name followed by the fee in brackets, e.g.
                // "type(20元)".
                a = myRow["YX_DowryType"].ToString() + "(" + mypal + "元)";
            }
        }
        exsql.Close();

        return a;

    }


    /// <summary>
    /// Same fee rule as ps, but returns the number alone, and 0 when no delivery row matches.
    /// </summary>
    private Double ps2(int typeclass, Double weight)
    {
        Double qd=0;
        Double chong = 0;
        Double mypal = 0;
        exsql.Open();
        string sql = "select * from YX_Matches where YX_ID=" + typeclass;
        SqlDataReader dr = exsql.Re_dr(sql);
        if (dr.Read())
        {
            qd = Convert.ToDouble(dr["YX_QdWeight"]);
            if (weight - qd < 0)
            {
                mypal = Convert.ToDouble(dr["YX_Qdprice"]);
            }
            else
            {
                chong = weight - qd;
                Double cmoney = Convert.ToDouble(dr["YX_XFDW"]) * chong;
                mypal = cmoney + Convert.ToDouble(dr["YX_Qdprice"]);
            }
        }
        // The reader is closed before the connection it reads from.
        dr.Close();
        dr.Dispose();
        exsql.Close();

        return mypal;

    }


    /// <summary>
    /// 绑定购物车
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public string HtmlBind(DataTable dt)
    {
        System.Text.StringBuilder str_sb = new System.Text.StringBuilder();
        string html = "";


        int i = 0;
        // Each cart row becomes one table row of seven cells in column order; cell 0 is YX_ProID,
        // and only the product name is HTML-encoded.
        foreach (DataRow dr in dt.Rows)
        {
            html += "<tr height=25px>\n";
            html += "<td style=\"background-color:#EBE9ED;\">" + dr[0].ToString() + "</td>" +
                    "<td style=\"background-color:#EBE9ED;\">" + HttpUtility.HtmlEncode(dr["YX_ProName"].ToString()) + "</td>" +
            "<td style=\"background-color:#EBE9ED;\">" + dr["YX_Price"].ToString() + "</td>" +
          "<td style=\"background-color:#EBE9ED;\">" + dr["ZK"].ToString() + "</td>" +
          "<td style=\"background-color:#EBE9ED;\">" + dr["YX_ShopPrice"].ToString() + "</td>" +
          "<td style=\"background-color:#EBE9ED;\">\n";
                html += dr["YX_OrderProNum"].ToString() + "\n";
                html += "</td><td style=\"background-color:#EBE9ED;\">" + dr["TotalPrice"].ToString() + "</td></tr>\n";
            i++;
        }
        str_sb.Append(html);
        return str_sb.ToString();
    }

    /// <summary>
    /// 求订单总价
    /// </summary>
    /// <returns></returns>
    public string sumprice()
    {
        string sumprice;
        sumprice = "";

        if (Session["myCartTable"] != null)
        {
            int i;
            Double my_c = 0;
            // 获取指定的购物车
            DataTable newTable = new DataTable("nowCartTable3");
            newTable = (DataTable)Session["myCartTable"];
            if (newTable.Rows.Count > 0)
            {
                // Adds up TotalPrice over every row; the sum is then rounded to one decimal.
                for (i = 0; i <= newTable.Rows.Count - 1; i++)
                {
                    my_c = my_c + Convert.ToDouble(newTable.Rows[i]["TotalPrice"]);
                }
                // For example, 12.36 rounds to 12.4 and 12.34 to 12.3.
                sumprice = Convert.ToString(C1Round(my_c, 1));
            }
        }
        return sumprice;


    }


    public double C1Round(double value, int digit)
    {
        // Scales, adds 0.5 and floors, so halves round upward: with value 12.36 and digit 1,
        // floor(123.6 + 0.5) = 124, giving 12.4, and -1.25 gives floor(-12.5 + 0.5) = -12, so
        // -1.2.
        return Math.Floor(value * Math.Pow(10, digit) + 0.5) / Math.Pow(10, digit);
    }


    private void AddOrder()
    {
        // A session without username is stored under the fixed guest name.
        string Users = "";
        if (Session["username"] != null)
        {
            Users = Session["username"].ToString();
        }
        else
        {
            Users = "游客";
        }
        exsql.Open();
        string OrderID, sqlxz;
        SqlCommand exsqlcmd;
        string[] Num = new string[2];
        // The order id is the 17-digit time stamp to the millisecond followed by the current
        // managed thread id, e.g. thread 12 adds "12" at the end.
        Num[0] = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        Num[1] = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

        OrderID = Num[0] + Num[1];
        sqlxz = " insert into YX_Shoping (YX_OrderID,YX_User,YX_ProBianMa,YX_ProName,YX_ProID,YX_OrderProNum,YX_Price,YX_ShopPrice,YX_OrderAddtime) values (@YX_OrderID,@YX_User,@YX_ProBianMa,@YX_ProName,@YX_ProID,@YX_OrderProNum,@YX_Price,@YX_ShopPrice,@YX_OrderAddtime)";
        // One command serves every order line; its parameters are cleared and rebuilt for each
        // row.
        exsqlcmd = new SqlCommand(sqlxz, exsql.con);

        DataTable newTable2 = (DataTable)Session["myCartTable"];
       
        try
        {
            if (Session["myCartTable"] == null || Session["myCartTable"].ToString() == "")
            {
                DrabeTra_fc.Show_Msg("请选择商品", "Default.aspx");
                Response.End();
            }
            else
            {
                for (int i = newTable2.Rows.Count, k = 0; k < i; k++)
                {
                    DataRow newTable2Row = newTable2.Rows[k];
                    // Product code and name come from the product table through dtable, while
                    // quantity and prices come from the cart row.
                    DataRow ProDa = dtable(Convert.ToInt16(newTable2Row["YX_ProID"]));

                    exsqlcmd.Parameters.Clear();
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderID", System.Data.SqlDbType.VarChar, 50));
                    exsqlcmd.Parameters["@YX_OrderID"].Value = OrderID;
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_User", System.Data.SqlDbType.VarChar, 50));
                    exsqlcmd.Parameters["@YX_User"].Value = Users;
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_ProBianMa", System.Data.SqlDbType.VarChar, 50));
                    exsqlcmd.Parameters["@YX_ProBianMa"].Value = ProDa["YX_BMa"].ToString();
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_ProName", System.Data.SqlDbType.VarChar, 50));
                    exsqlcmd.Parameters["@YX_ProName"].Value = ProDa["YX_ProductName"].ToString();
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_ProID", System.Data.SqlDbType.SmallInt));
                    // Convert.ToInt16 throws for values outside the short range, which the catch
                    // below turns into a written message.
                    exsqlcmd.Parameters["@YX_ProID"].Value = Convert.ToInt16(ProDa["YX_ID"]);
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderProNum", System.Data.SqlDbType.SmallInt));
                    exsqlcmd.Parameters["@YX_OrderProNum"].Value = Convert.ToInt16(newTable2Row["YX_OrderProNum"]);
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Price", System.Data.SqlDbType.Float));
                    exsqlcmd.Parameters["@YX_Price"].Value = Convert.ToDouble(newTable2Row["YX_Price"]);
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_ShopPrice", System.Data.SqlDbType.Float));
                    exsqlcmd.Parameters["@YX_ShopPrice"].Value = Convert.ToDouble(newTable2Row["YX_ShopPrice"]);
                    exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderAddtime", System.Data.SqlDbType.DateTime));
                    exsqlcmd.Parameters["@YX_OrderAddtime"].Value = DateTime.Now;
                    exsqlcmd.ExecuteNonQuery();
                }
            }
        }
        catch (Exception e) 
        {
            // On any failure in the line inserts, the message is written, the connection closed
            // and no header or stock change is made.
            Response.Write(e.Message);
            exsql.Close();
            return;
        }

        // TempArr is set only by an Add request, so saving needs a confirmation step earlier in
        // the same session.
        if (Session["TempArr"] != null)
        {
            try { 
              string[] szdata=(string[])Session["TempArr"];

            sqlxz = "insert into YX_OrderForm (YX_OrderFormID,YX_OrderUser,YX_SumPrice,YX_OrderDate,YX_RGoodsUser,YX_RGoodsEmail,YX_RGoodsTel,YX_RGoodsAddr,YX_RGoodsCode,YX_RGoodsFY,YX_DGoodsType,YX_DGoodsPrice,YX_PaymentType,YX_PaymentPrice,YX_Ok) values ";
            sqlxz += " (@YX_OrderFormID,@YX_OrderUser,@YX_SumPrice,@YX_OrderDate,@YX_RGoodsUser,@YX_RGoodsEmail,@YX_RGoodsTel,@YX_RGoodsAddr,@YX_RGoodsCode,@YX_RGoodsFY,@YX_DGoodsType,@YX_DGoodsPrice,@YX_PaymentType,@YX_PaymentPrice,1)";
            exsqlcmd = new SqlCommand(sqlxz, exsql.con);
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderFormID", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_OrderFormID"].Value = OrderID;
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderUser", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_OrderUser"].Value = Users;
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_SumPrice", System.Data.SqlDbType.VarChar, 50));
            // The header total is d11 from the Add flow, i.e. goods plus delivery.
            exsqlcmd.Parameters["@YX_SumPrice"].Value = szdata[11].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderDate", System.Data.SqlDbType.DateTime));
            exsqlcmd.Parameters["@YX_OrderDate"].Value = DateTime.Now;
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsUser", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_RGoodsUser"].Value = szdata[0].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsEmail", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_RGoodsEmail"].Value = szdata[2].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsTel", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_RGoodsTel"].Value = szdata[3].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsAddr", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_RGoodsAddr"].Value = szdata[4].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsCode", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_RGoodsCode"].Value = szdata[1].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsFY", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_RGoodsFY"].Value = szdata[5].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_DGoodsType", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_DGoodsType"].Value = szdata[10].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_DGoodsPrice", System.Data.SqlDbType.Float));
            // Total minus goods total is the delivery fee, e.g. 120.5 − 100.5 = 20.
            exsqlcmd.Parameters["@YX_DGoodsPrice"].Value = Convert.ToDouble(szdata[11]) - Convert.ToDouble(szdata[6]);
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_PaymentType", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_PaymentType"].Value = szdata[7].ToString();
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_PaymentPrice", System.Data.SqlDbType.Float));
            exsqlcmd.Parameters["@YX_PaymentPrice"].Value = 0;
            exsqlcmd.ExecuteNonQuery();

            string sqlt2 = "";
            sqlt2 = "";
            // Reads back the lines just inserted under this order id, so stock changes follow what
            // was actually stored.
            sqlxz = "select YX_User,YX_ProID,YX_OrderProNum from YX_Shoping where YX_OrderID=@YX_OrderID";
            exsqlcmd = new SqlCommand(sqlxz, exsql.con);
            exsqlcmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderID", System.Data.SqlDbType.VarChar, 50));
            exsqlcmd.Parameters["@YX_OrderID"].Value = OrderID;
            SqlDataAdapter da = new SqlDataAdapter(exsqlcmd);
            DataSet ds = new DataSet();
            da.Fill(ds, "tb2");
            DataTable dt = ds.Tables["tb2"];
            for (int j = 0; j <dt.Rows.Count; j++)
            {
                DataRow dr = dt.Rows[j];
                // Each line raises the product's YX_XSNum and lowers YX_KcNum by the ordered
                // quantity.
                sqlt2 = "update  YX_Product set YX_XSNum=YX_XSNum+" + Convert.ToInt16(dr["YX_OrderProNum"]) + ",YX_KcNum=YX_KcNum-" + Convert.ToInt16(dr["YX_OrderProNum"]) + " where YX_ID=" + (dr["YX_ProID"]) + "";
                exsqlcmd = new SqlCommand(sqlt2, exsql.con);
                exsqlcmd.ExecuteNonQuery();
            }
            // Both the session table and the saved profile cart are emptied, so the same cart does
            // not produce a second order.
            Session["myCartTable"] = null;
            PetShop.Model.ProfileCommon profile = new PetShop.Model.ProfileCommon();
            profile.ShoppingCart.Clear();
            profile.Save();
            exsql.Close();
            // The next page gets the order id, the total twice, the payment choice and the
            // delivery id.
            Response.Redirect("OkOrderSave.aspx?order=" + OrderID + "&SumPri=" + szdata[11].ToString() + "&Alipay=" + szdata[7].ToString() + "&Tal=" + szdata[11].ToString() + "&Post=" + szdata[10].ToString() + "");
            Response.End();
            }
            catch(Exception ex)
            {
                Response.Write(ex.Message);
            }
        }else
        {
            // Reached when no confirmation data is in the session.
            DrabeTra_fc.Show_Msg("请从新购买，谢谢！", "default.aspx");
        }
            

    }
    /// <summary>
    /// Loads the full product row for the id; with no match, Rows[0] throws, and AddOrder's catch
    /// writes the message.
    /// </summary>
    public DataRow dtable(int YX_ID)
    {
        SqlDataAdapter mydapter1 = new SqlDataAdapter("select * from YX_Product where YX_ID=" + YX_ID, exsql.con);
        DataSet ds1 = new DataSet();
        mydapter1.Fill(ds1, "temp2");
        return ds1.Tables["temp2"].Rows[0];
    }
}
