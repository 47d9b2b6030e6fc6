/*
 * Turns a logged-in buyer's single-product checkout request into an order. It reads the product,
 * quantity, address and delivery choices from the request, and may save a shipping address to
 * yx_promanger or load one from it. It then checks stock through checkkcnum and prices delivery
 * through returnyf. It inserts one YX_OrderForm row, moves the quantity from stock to sold on
 * YX_Product, mails buyer and seller from YX_WebInfo templates, and redirects to the payment
 * status page with the new order's id. All database work goes through the one Exsql instance,
 * whose connection is opened and closed between readers, so the order of Open, Close and reader
 * calls matters.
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
using Discuz.Common;
using DrabeTraEmail;
using Discuz.Forum;
public partial class BasketNext : System.Web.UI.Page
{
    /// <summary>
    /// Shared data-access object; its connection (con) carries every query and command on this
    /// page, including those run by checkkcnum and returnyf.
    /// </summary>
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    /// <summary>
    /// Buyer note from the request, written to the order's YX_RGoodsFY column.
    /// </summary>
    string BuyerNoteInfo = "";
    /// <summary>
    /// These recipient fields (name, phone, address, postcode, mobile) come either from the request
    /// or from a saved yx_promanger row, and all end up in the order row.
    /// </summary>
    string yx_userproname = "";
    string yx_userprotel = "";
    string yx_userproaddress = "";
    string yx_userpropost = "";
    /// <summary>
    /// Delivery price as text: "0" for delivery type 1, the chosen shipping column of the product
    /// for types 2 and 3, and empty for any other type.
    /// </summary>
    string yhjg = "";
    string yx_userpromoble = "";
    /// <summary>
    /// yx_id is the product, userid the buyer taken from the login cookie, dwNum the ordered
    /// quantity (at least 1), and Pnothide is stored as yx_orderdis.
    /// </summary>
    int yx_id, userid, dwNum, Pnothide;
    /// <summary>
    /// When news is 1, the saved address whose yx_id equals dz is used instead of the address
    /// fields sent in the request.
    /// </summary>
    int news;
    /// <summary>
    /// When checkd is 1, the address typed in the request is also added to the buyer's address
    /// book.
    /// </summary>
    int checkd;
    /// <summary>
    /// yx_yhdyf is the delivery type stored as YX_DGoodsType; yhfs chooses which shipping column
    /// returnyf reads.
    /// </summary>
    int yx_yhdyf, yhfs;
    int dz;
    protected void Page_Load(object sender, EventArgs e)
    {
        //验证登录
        if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            // Response.End raises ThreadAbortException, so nothing after it runs in this request;
            // every failed check below stops the page the same way.
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
        else
        {
            // An absent CH_userid value converts to 0, while a non-numeric one makes Convert throw
            // FormatException.
            userid = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
        }
        // The whole order is placed on the first request; a postback does nothing beyond the login
        // check.
        if (!IsPostBack)
        {

            string sql = "";
            //采用时间生成订单号，加线程号区分同一毫秒的订单
            string[] dt ={ DateTime.Now.ToString("yyyyMMddHHmmssfff"), System.Threading.Thread.CurrentThread.ManagedThreadId.ToString()};
            // Order number is the 17-digit yyyyMMddHHmmssfff timestamp followed by the managed
            // thread id, e.g. millisecond 123 on thread 9 ends in "1239". It is used again at the
            // end to find the inserted row.
            string formid = String.Concat(dt);

            if (Request["yx_id"] != null && Request["yx_id"] != "")
            {
                yx_id = Convert.ToInt32(Request["yx_id"]);
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "~/index.html");
                Response.End();
            }
            if (Request["dwnum"] != null && Request["dwnum"] != "")
            {
                // The test uses "dwnum" but the read uses "dwNum"; the request collections compare
                // keys without regard to case, so both reach the same value.
                dwNum = Convert.ToInt32(Request["dwNum"]);
                if (dwNum < 1) { DrabeTra.DrabeTra_fc.Show_Msg("请输入正确的数量"); Response.End(); }
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请输入正确的数量"); Response.End();
            }
            if (Request["Pnothide"] != null && Request["Pnothide"] != "")
                Pnothide = Convert.ToInt32(Request["Pnothide"]);
            if (Request["news"] != null && Request["news"] != "")
                news = Convert.ToInt32(Request["news"]);
            if (Request["dz"] != null && Request["dz"] != "")
                dz = Convert.ToInt32(Request["dz"]);

            // Convert.ToInt32 turns a missing checkd into 0, so an address is saved only when
            // checkd is exactly 1.
            checkd = Convert.ToInt32(Request["checkd"]);
            if (Request["BuyerNoteInfo"] != null && Request["BuyerNoteInfo"] != "")
            {
                BuyerNoteInfo = Request["BuyerNoteInfo"].ToString();
            }
            if (news != 1)
            {
                if (Request["yx_userproname"] != null && Request["yx_userproname"] != "")
                    yx_userproname = Request["yx_userproname"].ToString();
                if (Request["yx_userprotel"] != null && Request["yx_userprotel"] != "")
                    yx_userprotel = Request["yx_userprotel"].ToString();
                if (Request["yx_userproaddress"] != null && Request["yx_userproaddress"] != "")
                    yx_userproaddress = Request["yx_userproaddress"].ToString();
                if (Request["yx_userpropost"] != null && Request["yx_userpropost"] != "")
                    yx_userpropost = Request["yx_userpropost"].ToString();
                if (Request["yx_userpromoble"] != null && Request["yx_userpromoble"] != "")
                    yx_userpromoble = Request["yx_userpromoble"].ToString();
                if (checkd == 1)
                {
                    // The address book is capped. A new address is saved only while the buyer has
                    // fewer than 10 rows; otherwise saving is skipped without a message and the
                    // order still uses the typed address.
                    sql = "select count(yx_id) from yx_promanger where yx_userid=" + userid + "";
                    int countall = Exsql.YX_Execint(sql);
                    if (countall < 10)
                    {
                        sql = "insert into yx_promanger(yx_userid,yx_userproname,yx_userprotel,yx_userproaddress,yx_userpropost,yx_userpromoble) values(@yx_userid,@yx_userproname,@yx_userprotel,@yx_userproaddress,@yx_userpropost,@yx_userpromoble)";
                        Exsql.Open();
                        SqlCommand cmdAddr = new SqlCommand(sql, Exsql.con);
                        cmdAddr.Parameters.AddWithValue("@yx_userid", userid);
                        cmdAddr.Parameters.AddWithValue("@yx_userproname", yx_userproname);
                        cmdAddr.Parameters.AddWithValue("@yx_userprotel", yx_userprotel);
                        cmdAddr.Parameters.AddWithValue("@yx_userproaddress", yx_userproaddress);
                        cmdAddr.Parameters.AddWithValue("@yx_userpropost", yx_userpropost);
                        cmdAddr.Parameters.AddWithValue("@yx_userpromoble", yx_userpromoble);
                        cmdAddr.ExecuteNonQuery();
                        cmdAddr.Dispose();
                    }
                }
            }
            else
            {
                // Loads the saved address only if it belongs to this buyer; if no row matches, the
                // recipient fields stay empty and the order is still written with them.
                sql = "select * from yx_promanger where yx_id=@p0 and yx_userid=@p1";
                Exsql.Open();
                SqlDataReader dr0 = Exsql.Re_dr(sql, dz, userid);
                if (dr0.Read())
                {
                    yx_userproname = dr0["yx_userproname"].ToString();
                    yx_userprotel = dr0["yx_userprotel"].ToString();
                    yx_userproaddress = dr0["yx_userproaddress"].ToString();
                    yx_userpropost = dr0["yx_userpropost"].ToString();
                    yx_userpromoble = dr0["yx_userpromoble"].ToString();
                }
                dr0.Close();
                dr0.Dispose();
                Exsql.Close();
                // The connection is closed and reopened after each reader on this page before the
                // next command runs on it.
                Exsql.Open();
            }
            // A missing yx_yhdyf converts to 0, which matches none of the cases below, so yhjg
            // stays empty.
            yx_yhdyf = Convert.ToInt32(Request["yx_yhdyf"]);
            // Types 2 and 3 both price delivery through returnyf, where yhfs 1, 2 or 3 picks
            // yx_py, yx_kd or yx_EMS.
            if (yx_yhdyf == 2)
            {
                yhfs = Convert.ToInt32(Request["yhfs"]);
                yhjg = returnyf(yx_id, yhfs);
            }
            if (yx_yhdyf == 1)
                yhjg = "0";
            if (yx_yhdyf == 3)
            {
                yhfs = Convert.ToInt32(Request["yhfs"]);
                yhjg = returnyf(yx_id, yhfs);
            }

            // Must run before the order is written, because it ends the request when stock or the
            // per-order limit is below dwNum.
            checkkcnum(yx_id, dwNum);

            //写入库

            string usernames = "";
            int touserid = 0;
            double prive = 0;
            // Only verified products (yx_veri=1) can be ordered; an unknown or unverified id ends
            // the request before anything is written.
            sql = "select yx_productname,yx_userid,yx_proprice from yx_product where yx_veri=1 and yx_id=" + yx_id + "";
            SqlDataReader dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                usernames = dr[0].ToString();
                touserid = Convert.ToInt32(dr[1]);
                prive = Convert.ToDouble(dr[2]);
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "~/index.html"); Response.End();
            }
            dr.Close();
            dr.Dispose();
            Exsql.Close();
            Exsql.Open();
            // Order total is unit price times quantity, e.g. 12.5 × 3 = 37.5; it is passed to a
            // VarChar column.
            prive = prive * dwNum;

            // In the order, yx_userid is the seller and yx_reuserid the buyer; YX_Ok is written as
            // the literal 1, and payment type and price as 0.
            sql = "insert into YX_OrderForm (YX_OrderFormID,yx_proid,yx_proname,yx_userid,yx_reuserid,YX_SumPrice,YX_Sumcount,YX_OrderDate,YX_RGoodsUser,yx_userpromoble,YX_RGoodsTel,YX_RGoodsAddr,YX_RGoodsCode,YX_RGoodsFY,YX_DGoodsType,YX_DGoodsPrice,YX_PaymentType,YX_PaymentPrice,YX_Ok,yx_orderdis) values ";
            sql += " (@YX_OrderFormID,@yx_proid,@yx_proname,@yx_userid,@yx_reuserid,@YX_SumPrice,@YX_Sumcount,@YX_OrderDate,@YX_RGoodsUser,@yx_userpromoble,@YX_RGoodsTel,@YX_RGoodsAddr,@YX_RGoodsCode,@YX_RGoodsFY,@YX_DGoodsType,@YX_DGoodsPrice,@YX_PaymentType,@YX_PaymentPrice,1,@yx_orderdis)";

            SqlCommand cmd = new SqlCommand(sql, Exsql.con);
            cmd.Parameters.Add(new SqlParameter("@YX_OrderFormID", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_OrderFormID"].Value = formid;
            cmd.Parameters.Add(new SqlParameter("@yx_proid", SqlDbType.Int));
            cmd.Parameters["@yx_proid"].Value = yx_id;
            cmd.Parameters.Add(new SqlParameter("@yx_proname", SqlDbType.VarChar, 50));
            cmd.Parameters["@yx_proname"].Value = usernames;
            cmd.Parameters.Add(new SqlParameter("@yx_userid", SqlDbType.Int));
            cmd.Parameters["@yx_userid"].Value = touserid;
            cmd.Parameters.Add(new SqlParameter("@yx_reuserid", SqlDbType.Int));
            cmd.Parameters["@yx_reuserid"].Value = userid;
            cmd.Parameters.Add(new SqlParameter("@YX_SumPrice", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_SumPrice"].Value = prive;
            cmd.Parameters.Add(new SqlParameter("@YX_Sumcount", SqlDbType.Int));
            cmd.Parameters["@YX_Sumcount"].Value = dwNum;
            cmd.Parameters.Add(new SqlParameter("@YX_OrderDate", SqlDbType.DateTime));
            cmd.Parameters["@YX_OrderDate"].Value = System.DateTime.Now;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsUser", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_RGoodsUser"].Value = yx_userproname;
            cmd.Parameters.Add(new SqlParameter("@yx_userpromoble", SqlDbType.VarChar, 50));
            cmd.Parameters["@yx_userpromoble"].Value = yx_userpromoble;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsTel", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_RGoodsTel"].Value = yx_userprotel; ;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsAddr", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_RGoodsAddr"].Value = yx_userproaddress;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsCode", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_RGoodsCode"].Value = yx_userpropost;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsFY", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_RGoodsFY"].Value = BuyerNoteInfo;
            cmd.Parameters.Add(new SqlParameter("@YX_DGoodsType", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_DGoodsType"].Value = yx_yhdyf;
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

            // Moves the ordered quantity from stock (YX_KcNum) to sold (YX_XSNum) in one
            // statement, run separately from the order insert with no transaction around the two.
            sql = "update  YX_Product set YX_XSNum=YX_XSNum+" + dwNum + ",YX_KcNum=YX_KcNum-" + dwNum + " where YX_ID=" + yx_id + "";
            SqlCommand cmd2 = new SqlCommand(sql, Exsql.con);
            cmd2.ExecuteNonQuery();
            cmd2.Dispose();
            //发信
            DrabeTramail semail = new DrabeTramail();
            string smtp = "";
            string usermail = "";
            string usermailpwd = "";
            string tomail = "";
            string mailstr = "商品订购";
            string webmail = "";

            // The buyer's address is read first; if no row is found, tomail stays empty.
            sql = "select yx_useremail from yx_userinfo where yx_userid='" + userid + "'";
            Exsql.Close();
            Exsql.Open();
            dr = Exsql.Re_dr(sql); if (dr.Read()) { tomail = dr["yx_useremail"].ToString(); }
            dr.Close();
            //发送给买家
            sql = "Select * from YX_WebInfo where YX_ID='1'";
            dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                smtp = dr["YX_Email_Server"].ToString();
                usermail = dr["yx_email_user"].ToString();
                usermailpwd = dr["yx_email_pwd"].ToString();
                webmail = dr["yx_buymail"].ToString();
            }
            dr.Close();

            // Placeholders are filled with numeric user ids, not names. In the buyer mail
            // {$usermail_username} is the buyer and {$usermail_sellusername} the seller; the
            // seller mail swaps them.
            webmail = webmail.Replace("{$usermail_username}", userid.ToString());
            webmail = webmail.Replace("{$usermail_sellusername}", touserid.ToString());
            semail.sendmail(smtp, usermail, usermailpwd, tomail, mailstr, webmail);
            //发送给卖家
            sql = "select u.yx_useremail from yx_userinfo as u inner join YX_Product as p on u.yx_userid=p.yx_userid where p.yx_id='" + yx_id + "'";
            dr = Exsql.Re_dr(sql); if (dr.Read()) { tomail = dr["yx_useremail"].ToString(); }
            dr.Close();
            sql = "Select * from YX_WebInfo where YX_ID=1";
            dr = Exsql.Re_dr(sql);
            // If the settings row is missing, webmail keeps the already filled buyer text, and the
            // replacements below find no placeholders.
            if (dr.Read())
                webmail = dr["yx_sellmail"].ToString();
            webmail = webmail.Replace("{$usermail_username}", touserid.ToString());
            webmail = webmail.Replace("{$usermail_sellusername}", userid.ToString());

            dr.Close();

            semail.sendmail(smtp, usermail, usermailpwd, tomail, mailstr, webmail);

            Exsql.Open();
            // Finds the identity of the new order by its generated order number, and that id goes
            // into the redirect to the payment page.
            sql = "select yx_id from yx_orderform where yx_orderformid='" + formid + "'";
            int orderid = Exsql.YX_Execint(sql);
            Exsql.Close();
            string mssageher = "订购成功!";
            DrabeTra.DrabeTra_fc.Show_Msg(mssageher, "vipuser/Pay_state_info.aspx?orderid=" + orderid + "&YX_proID=" + yx_id + "");
            Response.End();
        }
    }
    /// <summary>
    /// 检查库存现在和购买量
    /// </summary>
    /// <param name="yx_id"></param>
    /// <param name="num"></param>
    public void checkkcnum(int yx_id, int num)
    {
        // Reads yx_kcnum (stock) and yx_gmcount (per-order limit) and ends the request when num
        // exceeds either, e.g. stock 5 with num 6, or limit 3 with num 4. An unknown product
        // passes with no checks.
        Exsql.Close();
        Exsql.Open();
        string sql = "select top 1 yx_kcnum,yx_gmcount from yx_product where yx_id=" + yx_id + "";
        SqlDataReader dr1 = Exsql.Re_dr(sql);
        if (dr1.Read())
        {
            if (Convert.ToInt32(dr1[0]) < num)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("当前只有" + Convert.ToInt32(dr1[0]) + "件库存,请返回修改购卖量");
                Response.End();
            }
            // A limit of 0 is skipped, so only a positive yx_gmcount restricts the quantity.
            if (Convert.ToInt32(dr1[1]) != 0 && Convert.ToInt32(dr1[1]) < num)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("此商品限制了购卖数量为" + Convert.ToInt32(dr1[1]) + "件,请返回修改购卖量");
                Response.End();
            }
        }
        dr1.Close();
        dr1.Dispose();

    }
    /// <summary>
    /// 返回邮费信息
    /// </summary>
    /// <returns></returns>
    public string returnyf(int yx_id, int yhfs)
    {
        // Returns the shipping price chosen by yhfs (1, 2 or 3); any other yhfs, or a missing
        // product row, returns an empty string.
        string sql = "select top 1 yx_py,yx_kd,yx_EMS from yx_product where yx_id=" + yx_id + "";
        SqlDataReader dr = Exsql.Re_dr(sql);
        string value = "";
        if (dr.Read())
        {
            if (yhfs == 1)
                value = dr[0].ToString();
            if (yhfs == 2)
                value = dr[1].ToString();
            if (yhfs == 3)
                value = dr[2].ToString();
        }
        return value;
    }
}
