/*
 * Serves one order's status page for the logged-in member and moves the order through its numbered
 * YX_OrderStart states: 0 becomes 1 on first view, then 2 after payment or seller confirmation, 3
 * after shipping, 4 after the buyer confirms receipt, 5 when completed, and 6 when closed.
 * Page_Load identifies the user from the login cookie, stores any posted shipping details, and
 * compares the user with the order's YX_userid to set usertype. A falg request value then selects
 * one state-changing branch, which shows a message with a redirect back here and returns. Without
 * one, the page builds the order table, a progress list and per-state action links (through zxzf
 * or zxzf2, jyfs, BankList, userinfo and PayType), fills them into a CMS template and writes the
 * result. All of these share the Exsql connection and the orderid field, so the order of open,
 * close and helper calls matters.
 */
using System;
using System.Data;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using DrabeTra;
using RALTAFEN.Pages;
using RALTAFEN.ProductPages;

public partial class Vipuser_Pay_state_info : System.Web.UI.Page
{
    /// <summary>
    /// Result of PayType, derived from which of the seller's three stored payment fields are
    /// non-empty; zxzf and zxzf2 choose their state-1 links from it, and False adds no link at all.
    /// </summary>
    public enum cfttype
    {
        False = 0,
        Shop = 1,
        Qq = 2,
        True = 3
    }
    /// <summary>
    /// Member id from the login cookie's CH_userid value; 0 when that value is missing, because
    /// Convert.ToInt32 turns null into 0.
    /// </summary>
    public int userid;
    /// <summary>
    /// 1 when userid equals the order's YX_userid, the party that the shipping-details insert, the
    /// hd branch and the send branch require; 0 for anyone else. It chooses between zxzf and zxzf2,
    /// the wording of the progress list, and which buttons appear.
    /// </summary>
    public int usertype;
    /// <summary>
    /// Order's yx_reuserid as read in Page_Load before the falg dispatch.
    /// </summary>
    private int tbuserid1;
    private int tbproid1;
    /// <summary>
    /// Order's YX_userid, compared with userid to set usertype; stays 0 when no order row matches.
    /// </summary>
    private int selluserid1;
    private SolsaLio_DB db = new SolsaLio_DB();
    /// <summary>
    /// Shared database helper used by every method here; Page_Load branches, BankList and the
    /// action branches open and close its connection, so the order of these calls matters.
    /// </summary>
    YX_sql Exsql = new YX_sql();

    /// <summary>
    /// Field initializers read the request when the page object is built, before Page_Load runs. A
    /// missing key yields 0 and a non-numeric value throws FormatException during construction.
    /// pro_id and id hold the same YX_proID value: id feeds the payment-mode lookup in jyfs and
    /// jyfss, pro_id feeds BankList and the button URLs.
    /// </summary>
    int pro_id = Convert.ToInt32(HttpContext.Current.Request["YX_proID"]);
    int id = Convert.ToInt32(HttpContext.Current.Request["YX_proID"]);
    /// <summary>
    /// Order key used by every query on the page. The ?falg= links built by zxzf and zxzf2 carry
    /// only falg and orderid, so on those follow-up requests pro_id and id are 0; the action
    /// branches take the product id from the order row instead and put YX_proID back into their
    /// redirect URLs.
    /// </summary>
    int orderid = Convert.ToInt32(HttpContext.Current.Request["orderid"]);
    /// <summary>
    /// Action selector read from the falg request value; xiugai, hd, otherpay, send, rel and end
    /// each run one branch and return.
    /// </summary>
    string falg = "";
    /// <summary>
    /// Scratch SQL text shared by Page_Load, reassigned before each use.
    /// </summary>
    string sql = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // No login cookie: show a message pointing to the home page and stop the request;
        // Response.End aborts the rest of Page_Load, so userid is only read when the cookie
        // exists.
        if (Request.Cookies.Get(ProductCMS.GetCookieName()) == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
        else
        {
            // A CH_userid value that is present but not numeric throws FormatException here.
            this.userid = Convert.ToInt32(Request.Cookies.Get(ProductCMS.GetCookieName()).Values["CH_userid"]);
        }
        // Shipping details are stored only when all four required fields arrive in the form and
        // the current user is the order's YX_userid. The seller's form built in the state-2 case
        // posts here with falg=send, so this insert runs before the send branch below moves the
        // order to state 3.
        if (Request.Form["fhsj"] != null && Request.Form["dhsj"] != null && Request.Form["ydgs"] != null && Request.Form["lxfs"] != null && this.userid == this.Exsql.YX_Execint("select YX_userid from YX_OrderForm where yx_id=" + this.orderid))
        {
            string addsql = "insert into yx_postform (yx_orderid,yx_fhsj,yx_dhsj,yx_ydgs,yx_lxfs,yx_kddh,yx_kdgsdh,yx_msdh,yx_bz) values (@yx_orderid,@yx_fhsj,@yx_dhsj,@yx_ydgs,@yx_lxfs,@yx_kddh,@yx_kdgsdh,@yx_msdh,@yx_bz)";
            this.Exsql.Open();
            SqlCommand Excomm = new SqlCommand(addsql, this.Exsql.con);
            // The order id is stored in this parameter as text (NVarChar), not as an int.
            Excomm.Parameters.Add("@yx_orderid", SqlDbType.NVarChar).Value = this.orderid.ToString();
            // Both dates are parsed before validation; a value Convert.ToDateTime cannot parse
            // throws FormatException out of Page_Load, since this block has no catch.
            DateTime t1 = Convert.ToDateTime(Request.Form["fhsj"]);
            DateTime t2 = Convert.ToDateTime(Request.Form["dhsj"]);
            // Ship time must be strictly earlier than arrival time, so identical values in both
            // fields are rejected as well. On rejection the connection is closed and Page_Load
            // returns before any state change or page output.
            if (t1 >= t2)
            {
                DrabeTra_fc.Show_Msg("发货时间不能大于收货时间");
                this.Exsql.Close();
                return;
            }
            // The same form values are parsed a second time, giving the same DateTime values that
            // were compared above.
            Excomm.Parameters.Add("@yx_fhsj", SqlDbType.DateTime).Value = Convert.ToDateTime(Request.Form["fhsj"]);
            Excomm.Parameters.Add("@yx_dhsj", SqlDbType.DateTime).Value = Convert.ToDateTime(Request.Form["dhsj"]);
            Excomm.Parameters.Add("@yx_ydgs", SqlDbType.VarChar).Value = Request.Form["ydgs"];
            Excomm.Parameters.Add("@yx_lxfs", SqlDbType.VarChar).Value = Request.Form["lxfs"];
            Excomm.Parameters.Add("@yx_kddh", SqlDbType.VarChar).Value = Request.Form["kddh"];
            Excomm.Parameters.Add("@yx_kdgsdh", SqlDbType.VarChar).Value = Request.Form["kdgsdh"];
            // The form field is mjdh but the value lands in column yx_msdh; the state-3 view reads
            // yx_msdh back into an input named mjdh.
            Excomm.Parameters.Add("@yx_msdh", SqlDbType.VarChar).Value = Request.Form["mjdh"];
            Excomm.Parameters.Add("@yx_bz", SqlDbType.VarChar).Value = Request.Form["bz"];
            // Each accepted post inserts a new yx_postform row; a repeated post adds another row,
            // and the state-3 view reads only the first row its reader returns.
            Excomm.ExecuteNonQuery();
            this.Exsql.Close();
        }
        // Reads the order's two parties. If no row matches, selluserid1 stays 0, so usertype
        // becomes 1 only when userid is also 0.
        this.sql = "select yx_reuserid,yx_sumprice,YX_userid,YX_Proid from YX_OrderForm where yx_id=" + this.orderid + " order by yx_id desc";
        SqlDataReader rs1 = this.Exsql.Re_dr(this.sql);
        if (rs1.Read())
        {
            this.tbuserid1 = Convert.ToInt32(rs1["yx_reuserid"].ToString());
            this.selluserid1 = Convert.ToInt32(rs1["YX_userid"].ToString());
        }
        rs1.Close();
        if (this.userid == this.selluserid1)
        {
            this.usertype = 1;
        }
        else
        {
            this.usertype = 0;
        }

        this.orderid = Convert.ToInt32(HttpContext.Current.Request["orderid"]);
        // falg selects at most one of the branches below; each matched branch ends with return, so
        // the rest of Page_Load, including the template output, is skipped for those requests.
        this.falg = HttpContext.Current.Request["falg"];

        // Site-guaranteed payment from the buyer's stored balance: only the order's yx_reuserid
        // may pay, and only while the order is in state 1. The charge is goods total plus postage;
        // with yx_sumprice 100 and yx_dgoodsprice 10 it is 110, so a balance of 120 drops to 10
        // and YX_userid's YX_Money rises by 110, while a balance of 105 gets the
        // insufficient-funds message and a redirect to YX_Entrust.aspx.
        if (this.falg == "xiugai")
        {


            this.Exsql.Open();
            try
            {
                int yx_reuserid = 0;
                int yx_proid = 0;
                int yx_userid = 0;
                double yx_sumprice = 0;
                double userbalance = 0;
                double yx_dgoodsprice = 0;
                int yx_OrderStart = 0;
                string Sql = "select yx_reuserid,yx_sumprice,YX_userid,YX_Proid,yx_dgoodsprice,YX_OrderStart from YX_OrderForm where yx_id=" + this.orderid + "";
                // If no order row is found every local stays 0; a user with id 0 then reaches the
                // already-paid message because state 0 is not 1, and anyone else gets the else
                // message below.
                SqlDataReader rs = this.Exsql.Re_dr(Sql);
                if (rs.Read())
                {
                    yx_OrderStart = Convert.ToInt32(rs["YX_OrderStart"].ToString());
                    yx_reuserid = Convert.ToInt32(rs["yx_reuserid"].ToString());
                    yx_sumprice = Convert.ToDouble(rs["yx_sumprice"].ToString());
                    yx_proid = Convert.ToInt32(rs["YX_Proid"].ToString());
                    yx_userid = Convert.ToInt32(rs["YX_userid"].ToString());
                    yx_dgoodsprice = Convert.ToDouble(rs["yx_dgoodsprice"].ToString());
                    yx_sumprice = yx_sumprice + yx_dgoodsprice;
                }
                rs.Close();

                if (this.userid == yx_reuserid)
                {
                    if (yx_OrderStart == 1)
                    {
                        Sql = "select yx_money from YX_UserInfo where yx_userid=" + this.userid + "";
                        // Any exception inside this try, including a parse failure of this
                        // balance, is reported only as the generic connection-failure message in
                        // the catch.
                        userbalance = Convert.ToDouble(this.Exsql.YX_GetObj(Sql).ToString());
                        if (userbalance >= yx_sumprice)
                        {
                            // Debit the buyer, credit YX_userid, then mark the order with
                            // yx_zfType 1 and state 2, as three separate statements run in this
                            // order. The double total is concatenated into the SQL text with its
                            // default string form.
                            this.sql = "update YX_UserInfo set YX_Money=YX_Money-" + yx_sumprice + " where YX_UserID=" + this.userid + "";
                            this.Exsql.YX_ExecSql(sql);
                            this.sql = " update YX_UserInfo set YX_Money=YX_Money+" + yx_sumprice + " where YX_UserID=" + yx_userid + "";
                            this.Exsql.YX_ExecSql(sql);
                            this.sql = "update YX_OrderForm set yx_zfType=1,YX_OrderStart=2 where YX_ID=" + this.orderid + "";
                            this.Exsql.YX_ExecSql(sql);
                            // The redirect carries YX_proID taken from the order row, so jyfs and
                            // BankList find the product on the next view.
                            DrabeTra_fc.Show_Msg("通过官方担保支付成功", "Pay_state_info.aspx?orderid=" + this.orderid + "&YX_proID=" + yx_proid + "");
                        }
                        else
                        {
                            DrabeTra_fc.Show_Msg("帐户余额不足", this.db.System_Http() + "vipuser/YX_Entrust.aspx");
                        }
                    }
                    else
                    {
                        DrabeTra_fc.Show_Msg("此商品已付款!");
                    }
                }
                else
                {
                    DrabeTra_fc.Show_Msg("自己不能向自己支付");
                }
            }
            catch (Exception Err)
            {
                // Exception details are discarded; every failure in this try produces the same
                // message.
                DrabeTra_fc.Show_Msg("连接失败");
            }
            finally
            {
                // The shared connection is closed whether or not the payment went through.
                this.Exsql.Close();
            }
            return;
        }
        // Seller-side confirmation: only the order's YX_userid passes, and the order moves to
        // state 2 with yx_zfType 1. No current-state check is made here; the link to this branch
        // is offered only in state 1 by zxzf and zxzf2.
        if (this.falg == "hd")
        {
            try
            {
                int yx_reuserid = 0;
                int yx_proid = 0;
                int yx_userid = 0;
                string Sql = "select yx_reuserid,yx_sumprice,YX_userid,YX_Proid from YX_OrderForm where yx_id=" + this.orderid + "";
                SqlDataReader rs = this.Exsql.Re_dr(Sql);
                if (rs.Read())
                {
                    yx_reuserid = Convert.ToInt32(rs["yx_reuserid"].ToString());
                    yx_proid = Convert.ToInt32(rs["YX_Proid"].ToString());
                    yx_userid = Convert.ToInt32(rs["YX_userid"].ToString());
                }
                rs.Close();

                if (this.userid == yx_userid)
                {
                    this.Exsql.YX_ExecSql(Sql);
                    this.sql = "update YX_OrderForm set yx_zfType=1,YX_OrderStart=2 where YX_ID=" + this.orderid + "";
                    this.Exsql.YX_ExecSql(sql);
                    DrabeTra_fc.Show_Msg("卖家确认定单成功!", "Pay_state_info.aspx?orderid=" + this.orderid + "&YX_proID=" + yx_proid + "");
                }
                else
                {
                    DrabeTra_fc.Show_Msg("自己不能确认自己的订单!");
                }
            }
            catch (Exception Err)
            {
                DrabeTra_fc.Show_Msg("连接失败");
            }
            finally
            {
                this.Exsql.Close();
            }
            return;
        }
        // Buyer declares an offline payment: only yx_reuserid passes, and the order goes straight
        // to state 2 with yx_zfType 1 with no balance movement. The state-1 button that links here
        // is emitted with display:none.
        if (this.falg == "otherpay")
        {
            this.Exsql.Open();
            try
            {
                int yx_reuserid = 0;
                int yx_proid = 0;
                string Sql = "select yx_reuserid,YX_Proid from YX_OrderForm where yx_id=" + this.orderid + "";
                SqlDataReader rs = this.Exsql.Re_dr(Sql);
                if (rs.Read())
                {
                    yx_reuserid = Convert.ToInt32(rs["yx_reuserid"].ToString());
                    yx_proid = Convert.ToInt32(rs["YX_Proid"].ToString());
                }
                rs.Close();

                if (this.userid == yx_reuserid)
                {
                    this.sql = "update YX_OrderForm set yx_zfType=1,YX_OrderStart=2 where YX_ID=" + this.orderid + "";
                    this.Exsql.YX_ExecSql(sql);
                    DrabeTra_fc.Show_Msg("你正准备以非在线支付的方式进行改变交易状态，请在付款后即时与卖方联系！", "Pay_state_info.aspx?orderid=" + this.orderid + "&YX_proID=" + yx_proid + "");
                }
                else
                {
                    DrabeTra_fc.Show_Msg("自己不能向自己支付");
                }
            }
            catch (Exception Err)
            {
                DrabeTra_fc.Show_Msg("连接失败");
            }
            finally
            {
                this.Exsql.Close();
            }
            return;
        }
        // Seller marks the goods as shipped (state 3). The local named yx_reuserid is loaded from
        // YX_userid here, so the check admits the same party that the shipping-details insert at
        // the top admits. The redirect also carries usertype.
        if (this.falg == "send")
        {
            this.Exsql.Open();
            try
            {
                int yx_reuserid = 0;
                int yx_proid = 0;
                string Sql = "select YX_userid,YX_Proid from YX_OrderForm where yx_id=" + this.orderid + "";
                SqlDataReader rs = this.Exsql.Re_dr(Sql);
                if (rs.Read())
                {
                    yx_reuserid = Convert.ToInt32(rs["YX_userid"].ToString());
                    yx_proid = Convert.ToInt32(rs["YX_Proid"].ToString());
                }
                rs.Close();

                if (this.userid == yx_reuserid)
                {
                    this.sql = "update YX_OrderForm set YX_OrderStart=3 where YX_ID=" + this.orderid + "";
                    this.Exsql.YX_ExecSql(sql);
                    DrabeTra_fc.Show_Msg("发货成功", "Pay_state_info.aspx?orderid=" + this.orderid + "&YX_proID=" + yx_proid + "&usertype=" + this.usertype.ToString());
                }
                else
                {
                    DrabeTra_fc.Show_Msg("你不是卖家无权改变状态");
                }
            }
            catch (Exception Err)
            {
                DrabeTra_fc.Show_Msg("连接失败");
            }
            finally
            {
                this.Exsql.Close();
            }
            return;
        }
        // Buyer confirms receipt (state 4); only yx_reuserid passes, and the current state is not
        // checked.
        if (this.falg == "rel")
        {
            this.Exsql.Open();
            try
            {
                int yx_reuserid = 0;
                int yx_proid = 0;
                string Sql = "select yx_reuserid,YX_Proid from YX_OrderForm where yx_id=" + this.orderid + "";
                SqlDataReader rs = this.Exsql.Re_dr(Sql);
                if (rs.Read())
                {
                    yx_reuserid = Convert.ToInt32(rs["yx_reuserid"].ToString());
                    yx_proid = Convert.ToInt32(rs["YX_Proid"].ToString());
                }
                rs.Close();

                if (this.userid == yx_reuserid)
                {
                    this.sql = "update YX_OrderForm set YX_OrderStart=4 where YX_ID=" + this.orderid + "";
                    this.Exsql.YX_ExecSql(sql);
                    DrabeTra_fc.Show_Msg("确认成功", "Pay_state_info.aspx?orderid=" + this.orderid + "&YX_proID=" + yx_proid + "");
                }
                else
                {
                    DrabeTra_fc.Show_Msg("你不是买家无权改变状态");
                }
            }
            catch (Exception Err)
            {
                DrabeTra_fc.Show_Msg("连接失败");
            }
            finally
            {
                this.Exsql.Close();
            }
            return;
        }
        // Completes the order: requires state 4 and that the user be either party of the order.
        // The state is set to 5 first, and the two credit updates follow.
        if (this.falg == "end")
        {
            sql = "select yx_proid,yx_sumcount,YX_userid,YX_reuserid,yx_orderstart from yx_orderform where yx_id=" + this.orderid.ToString();
            SqlDataReader rs = this.Exsql.Re_dr(sql);
            int pid = 0;
            int procount = 0;
            int yx_reuserid = 0;
            int yx_userid = 0;
            int yx_orderstart = 0;
            // The loop keeps the values of the last row read; with no row, yx_orderstart stays 0
            // and the request is refused below.
            while (rs.Read())
            {
                pid = Convert.ToInt32(rs["yx_proid"]);
                procount = Convert.ToInt32(rs["yx_sumcount"]);
                yx_reuserid = Convert.ToInt32(rs["YX_reuserid"]);
                yx_userid = Convert.ToInt32(rs["YX_userid"]);
                yx_orderstart = Convert.ToInt32(rs["yx_orderstart"]);
            }
            rs.Close();
            if (yx_orderstart != 4 || (this.userid != yx_reuserid && this.userid != yx_userid))
            {
                DrabeTra_fc.Show_Msg("你无权改变状态");
                return;
            }
            this.Exsql.YX_ExecSql("update yx_orderform set yx_orderstart=5 where yx_id=" + this.orderid.ToString());
            // Adds the SellerCreditStanding setting to YX_credit of YX_userid and
            // BuyerCreditStanding to YX_bcredit of yx_reuserid. If a setting is missing,
            // .ToString() throws after the order has already been set to 5.
            this.Exsql.YX_ExecSql("update YX_UserInfo set YX_credit=YX_credit+" + System.Configuration.ConfigurationManager.AppSettings["SellerCreditStanding"].ToString() + " where YX_UserID=" + yx_userid + "");
            this.Exsql.YX_ExecSql("update YX_UserInfo set YX_bcredit=YX_bcredit+" + System.Configuration.ConfigurationManager.AppSettings["BuyerCreditStanding"].ToString() + " where YX_UserID=" + yx_reuserid + "");

            string mess = "此笔交易已成功完成";
            DrabeTra.DrabeTra_fc.Show_Msg(mess, "Pay_state_info.aspx?orderid=" + this.orderid + "&YX_proID=" + pid + "");
            return;
        }
        // Plain view from here on. An order still in state 0 is promoted to state 1 the first time
        // the page is shown; this query runs directly on Exsql.con. No row means no update, and
        // the later lookup reports the parameter error.
        SqlDataAdapter da = new SqlDataAdapter("select yx_orderstart from yx_orderForm where yx_id=" + this.orderid.ToString(), Exsql.con);
        DataSet ds = new DataSet();
        da.Fill(ds);
        // The value is compared as text, so only a stored 0 triggers the promotion.
        if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["yx_orderstart"].ToString() == "0")
        {
            Exsql.Executesql("update yx_orderForm set yx_orderstart=1 where yx_id=" + this.orderid.ToString());
        }
        string action = "";
        // action=close cancels an order: the query returns a row only when the order is in state 1
        // and the user is either party, otherwise the user is refused. After closing, rendering
        // continues and shows the order as closed.
        if (Request["action"] != null && Request["action"] != "")
        {
            action = Request["action"].ToString();
            if (action == "close")
            {
                this.sql = "select yx_proid,yx_sumcount from yx_orderform where yx_orderstart=1 and (yx_userid=" + this.userid + " or yx_reuserid=" + this.userid + ") and yx_id=" + this.orderid.ToString();
                SqlDataReader rse = this.Exsql.Re_dr(sql);
                if (!rse.Read())
                {
                    rse.Close();
                    DrabeTra_fc.Show_Msg("你无权改变状态");
                    return;
                }
                // Columns are read by position: 0 is yx_proid and 1 is yx_sumcount, matching the
                // SELECT list.
                int pid = Convert.ToInt32(rse[0]);
                int procount = Convert.ToInt32(rse[1]);
                rse.Close();
                // Stock is returned to the product: yx_sumcount is added to yx_kcnum and
                // subtracted from yx_xsnum, e.g. an order of 3 moves kcnum from 7 to 10 and xsnum
                // from 5 to 2; the order then goes to state 6.
                Exsql.YX_ExecSql("update yx_product set yx_kcnum =yx_kcnum+" + procount.ToString() + ",yx_xsnum=yx_xsnum-" + procount.ToString() + " where yx_id=" + pid.ToString());
                Exsql.YX_ExecSql("update yx_orderForm set yx_orderstart=6 where yx_id=" + this.orderid.ToString() + "");
            }
        }
        // Mode label for the product named by YX_proID; compared below with the labels for modes 1
        // and 2 to decide whether the seller's bank accounts are shown.
        string jyfsType = this.jyfss();
        string Hope_Jyzt = "";
        int jyfstype = this.usertype;

        // BankList opens and closes Exsql itself, so the connection is closed when it returns.
        string bankno = this.BankList();

        // The order row is fetched by passing the whole SELECT text to the ShowSql stored
        // procedure as its @str parameter (VarChar, size 500).
        sql = "select * from YX_OrderForm where yx_id=" + orderid.ToString();
        YX_sql.YX_ProceducreParameter[] pararm = new YX_sql.YX_ProceducreParameter[1];
        pararm[0].L_strPName = "@str";
        pararm[0].L_dbtPType = System.Data.SqlDbType.VarChar;
        pararm[0].L_obPValue = sql;
        pararm[0].L_pdDirection = ParameterDirection.Input;
        pararm[0].L_iPSize = 500;
        DataSet rs3 = Exsql.YX_PROCEDURE_DataSet("ShowSql", pararm);
        DataTable dt = rs3.Tables[0];
        StringBuilder sb = new StringBuilder();
        string przts = "";
        // No matching order: the else branch shows a parameter error and ends the response.
        if (dt.Rows.Count > 0)
        {
            DataRow row = dt.Rows[0];
            sb.Append("<TABLE width='100%' height=269 border=0 cellPadding=0 cellSpacing=0><TBODY>");
            // The product name is HTML-encoded; ids and numeric columns are inserted as they are.
            sb.Append("<TR><TD align=right width=100 class=tdhead>商品名称：</TD><TD width=400 class=tdhead><A href=../../ShowProduct.aspx?YX_MID=" + row["yx_proid"] + ">" + Server.HtmlEncode(row["yx_proname"].ToString()) + "</A></TD></TR>");
            sb.Append("<TR><TD align=right class=tdhead>订单编号：</TD><TD class=tdhead>" + row["yx_orderformid"] + "</TD></TR>");
            sb.Append("<TR><TD align=right class=tdhead>交易类型：</TD><TD class=tdhead>" + this.jyfs() + "</TD></TR>");
            // Bank accounts are listed only when jyfss returns the label for mode 1 or mode 2.
            if (jyfsType == "款到发货")
            {
                sb.Append("<tr><td align=right class=tdhead valign=top>银行账号：</td><td class=tdhead>" + bankno + "</td></tr>");
            }
            if (jyfsType == "货到付款")
            {
                sb.Append("<tr><td align=right class=tdhead valign=top>银行账号：</td><td class=tdhead>" + bankno + "</td></tr>");
            }
            // Unit price is derived as yx_sumprice / yx_sumcount in double arithmetic, e.g. 90 / 3
            // shows 30; a count of 0 gives Infinity or NaN text rather than an exception.
            sb.Append("<TR><TD align=right class=tdhead>商品总价：</TD><TD class=tdhead>" + row["yx_sumprice"] + " 元(商品单价" + Convert.ToDouble(row["yx_sumprice"]) / Convert.ToDouble(row["yx_sumcount"]) + "元,商品数量 " + row["yx_sumcount"] + " 个)</TD></TR>");

            sb.Append("<TR id=trAdj1 style=DISPLAY: none><TD align=right class=tdhead>调整金额：</TD><TD class=tdhead>0.00 元 </TD></TR>");
            string ps = "";
            // yx_dgoodsType 2 is labeled as express delivery; any other value is labeled as
            // ordinary post.
            if (Convert.ToInt32(row["yx_dgoodsType"]) == 2)
            {
                ps = "快递";
            }
            else
            {
                ps = "平邮";
            }
            sb.Append("<TR id=trMailFee style=DISPLAY: block><TD align=right class=tdhead>邮寄费用：</TD><TD class=tdhead>" + ps + "&nbsp;" + row["yx_dgoodsprice"] + " 元 </TD></TR>");
            // Amount due is goods total plus postage, the same sum the xiugai branch charges; e.g.
            // 100 + 10 shows 110.
            sb.Append("<TR><TD align=right class=tdhead>应付金额：</TD><TD class=tdhead>" + (Convert.ToDouble(row["yx_sumprice"]) + Convert.ToDouble(row["yx_dgoodsprice"])) + "　元  </TD></TR>");
            // A viewer other than YX_userid (usertype 0) sees the YX_userid party's details; the
            // YX_userid party sees yx_reuserid's details.
            if (usertype == 0)
            {
                sb.Append("<TR><TD align=right class=tdhead>卖家信息：</TD><TD lass=tdhead class=tdhead>" + this.userinfo(Convert.ToInt32(row["yx_userid"])) + "</TD></TR>");
            }
            else
            {
                sb.Append("<TR><TD align=right class=tdhead>买家信息：</TD><TD lass=tdhead class=tdhead>" + this.userinfo(Convert.ToInt32(row["yx_reuserid"])) + "</TD></TR>");
            }
            // Closes and reopens the shared connection before the remaining reads through Exsql,
            // namely zxzf or zxzf2 and the yx_postform lookup.
            this.Exsql.Close();
           
            this.Exsql.Open();
            // Receiving name, address, postcode, the yx_userpromoble column and phone are each
            // HTML-encoded before output.
            sb.Append("<TR id=trRecvAddr style=DISPLAY: block><TD align=right class=tdhead>收货信息：</TD><TD class=tdhead><SPAN class=fontOrange \r\n            style=FONT-SIZE: 12px>【提醒：收货信息为买家自己填写】<BR></SPAN>" + Server.HtmlEncode(row["yx_rgoodsuser"].ToString()) + "&nbsp;&nbsp;" + Server.HtmlEncode(row["yx_rgoodsaddr"].ToString()) + "(" + Server.HtmlEncode(row["yx_rgoodscode"].ToString()) + ")<BR>" + Server.HtmlEncode(row["yx_userpromoble"].ToString()) + "&nbsp;&nbsp;" + Server.HtmlEncode(row["YX_RGoodsTel"].ToString()) + "&nbsp;&nbsp;</TD></TR>");
            sb.Append(" </TBODY></TABLE>");
            // usertype 0 gets zxzf's action rows and usertype 1 gets zxzf2's; both receive the
            // order row's product id, state, external trade number and yx_zfType.
            if (usertype == 0)
            {
                przts = "<tr><td bgcolor='#FFFFFF'>&nbsp;您已经在 " + row["yx_orderdate"] + " 下单.</td></tr>";
                przts += this.zxzf(Convert.ToInt32(row["yx_proid"]), Convert.ToInt32(row["yx_orderstart"]), row["yx_zfborderid"].ToString(), Convert.ToInt32(row["yx_zfType"].ToString()));
            }
            else
            {
                przts = "<tr><td bgcolor='#FFFFFF'>&nbsp;下单日期 " + row["yx_orderdate"] + " .</td></tr>";
                przts += this.zxzf2(Convert.ToInt32(row["yx_proid"]), Convert.ToInt32(row["yx_orderstart"]), row["yx_zfborderid"].ToString(), Convert.ToInt32(row["yx_zfType"].ToString()));
            }
            // Progress list: completed steps are prefixed with √ and shown in red, pending ones
            // with ×. Each state branch also sets Hope_Jyzt, the current-step text later
            // substituted into the template.
            przts += "<tr><td bgcolor='#FFFFFF'  align=left class=tdhead><b>订单流程</b><font size=\"2px\">【红色表示已执行流程】</font>：<br><br>";
            if (Convert.ToInt32(row["yx_orderstart"]) == 1)
            {
                przts += "";
                // Modes 1 and 2 show seller confirmation as the first step, all other modes show
                // buyer payment instead. Both usertype cases print the same text in this branch.
                if (this.jyfss() == "货到付款" || this.jyfss() == "款到发货")
                {
                    if (this.usertype == 1)
                    {
                        przts += "×等待卖家确认定单<br>";
                        Hope_Jyzt = "等待卖家确认定单";
                    }
                    else
                    {
                        przts += "×等待卖家确认定单<br>";
                        Hope_Jyzt = "等待卖家确认定单";
                    }
                    przts += "×等待卖家发货<br>";
                    przts += "×等待买家确认<br>";
                    przts += "×交易完成<br>";
                }
                else
                {
                    if (this.usertype == 1)
                    {
                        przts += "×等待买家付款<br>";
                        Hope_Jyzt = "等待买家付款";
                    }
                    else
                    {
                        przts += "×请买家付款<br>";
                        Hope_Jyzt = "买家付款";
                    }
                    przts += "×等待卖家发货<br>";
                    przts += "×等待买家确认<br>";
                    przts += "×交易完成<br>";
                }
            }
            else if (Convert.ToInt32(row["yx_orderstart"]) == 2)
            {
                // State 2: the first step is done; the YX_userid party is prompted to ship and the
                // other party is told to wait.
                if (this.jyfss() == "货到付款" || this.jyfss() == "款到发货")
                {
                    przts += "<div style='color:#ff0000;font-size:14px'>√卖家已确认定单</div>";
                    if (this.usertype == 1)
                    {
                        przts += "×请卖家发货<br>";
                        Hope_Jyzt = "卖家发货";

                    }
                    else
                    {
                        przts += "×等待卖家发货<br>";
                        Hope_Jyzt = "等待卖家发货";
                    }
                    przts += "×等待买家确认<br>";
                    przts += "×交易完成<br>";
                }
                else
                {
                    przts += "<div style='color:#ff0000;font-size:14px'>√买家已付款</div>";
                    if (this.usertype == 1)
                    {
                        przts += "×请卖家发货<br>";
                        Hope_Jyzt = "卖家发货";
                    }
                    else
                    {
                        przts += "×等待卖家发货<br>";
                        Hope_Jyzt = "等待卖家发货";
                    }
                    przts += "×等待买家确认<br>";
                    przts += "×交易完成<br>";
                }
            }
            else if (Convert.ToInt32(row["yx_orderstart"]) == 3)
            {
                // State 3: shipping is done; the prompt now asks yx_reuserid's side to confirm
                // receipt.
                if (this.jyfss() == "货到付款" || this.jyfss() == "款到发货")
                {
                    przts += "<div>√卖家已确认定单</div>";
                    przts += "<div style='color:#ff0000;font-size:14px'>√卖家已发货</div>";
                    if (this.usertype == 1)
                    {
                        przts += "×等待买家确认<br>";
                        Hope_Jyzt = "等待买家确认";
                    }
                    else
                    {
                        przts += "×请买家确认<br>";
                        Hope_Jyzt = "买家确认";
                    }
                    przts += "×交易完成<br>";
                }
                else
                {
                    przts += "<div style='color:#ff0000;font-size:14px'>√买家已付款<br>";
                    przts += "√卖家已发货</div>";
                    if (this.usertype == 1)
                    {
                        przts += "×等待买家确认<br>";
                        Hope_Jyzt = "等待买家确认";
                    }
                    else
                    {
                        przts += "×请买家确认<br>";
                        Hope_Jyzt = "买家确认";
                    }
                    przts += "×交易完成<br>";
                }
            }
            else if (Convert.ToInt32(row["yx_orderstart"]) == 4)
            {
                // State 4: every step but completion is marked done, with the same text for both
                // viewers.
                if (this.jyfss() == "货到付款" || this.jyfss() == "款到发货")
                {
                    przts += "<div >√卖家已确认定单</div>";
                    przts += "√卖家已发货<br>";
                    przts += "<div style='color:#ff0000;font-size:14px'>√买家已确认收货<br></div>";
                    przts += "×交易完成";
                    Hope_Jyzt = "交易完成";
                }
                else
                {
                    przts += "<div style='color:#ff0000;font-size:14px'>√买家已付款<br>";
                    przts += "√卖家已发货<br>";
                    przts += "√买家已确认收货<br></div>";
                    przts += "×交易完成";
                    Hope_Jyzt = "交易完成";
                }
            }
            else if (Convert.ToInt32(row["yx_orderstart"]) == 5)
            {
                // State 5: every step is shown as done.
                if (this.jyfss() == "货到付款" || this.jyfss() == "款到发货")
                {
                    przts += "<div>√卖家已确认定单</div>";
                    przts += "√卖家已发货<br>";
                    przts += "√买家已确认收货<br>";
                    przts += "√交易已完成</div><br>";
                    Hope_Jyzt = "交易已完成";
                }
                else
                {
                    przts += "<div style='color:#ff0000;font-size:14px'>√买家已付款<br>";
                    przts += "√卖家已发货<br>";
                    przts += "√买家已确认收货<br>";
                    przts += "√交易已完成</div><br>";
                    Hope_Jyzt = "交易已完成";
                }
            }
            else
            {
                // State 6 from action=close, and any other value not handled above, is shown as
                // closed.
                przts += "<div align=center style='color:#ff6600;font-size:14px'>√交易已关闭</a><br>";
                Hope_Jyzt = "此笔交易已关闭";
            }
            przts += "</td></tr>";
            // This instruction row is emitted hidden.
            przts += "<tr style=\"display:none\"><td align=left>请按交易流程改变此次交易的状态：</td></tr>";
            // Action controls for each state. URLs here reuse pro_id from the current request, so
            // the next view looks up the same product.
            switch (Convert.ToInt32(row["yx_orderstart"]))
            {
                // State 1 buttons (offline payment for usertype 0, close for everyone) are emitted
                // with display:none, so they exist in the page but are not shown.
                case 1:
                    przts += "<tr><td align=center>";
                    if (usertype == 0)
                    {
                        przts += "<input type=\"button\" name=\"btn1\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=otherpay';\" value=\"买家付款\" style=\"cursor:hand;display:none\" />";
                    }
                    przts += " <input type=\"button\" name=\"btn2\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&action=close';\" value=\"关闭交易\" style=\"cursor:hand;display:none\" /></td></tr>";
                    break;
                case 2:
                    przts += "<tr><td align=center>";
                    // State 2, YX_userid side: the script requires the same four fields that the
                    // server-side insert requires, then posts the form to falg=send with usertype.
                    // The two date inputs are read-only and call setday on click.
                    if (usertype == 1)
                    {
                        przts += "<script>\n" +
    " function ydsubmit(ydfrm) \n" +
    " { \n" +
        " var fhsj = ydfrm.elements['fhsj'];\n" +
        " var dhsj = ydfrm.elements['dhsj'];\n" +
        " var ydgs = ydfrm.elements['ydgs'];\n" +
        " var lxfs = ydfrm.elements['lxfs'];\n" +
        " if(fhsj.value == '')\n" +
        " { alert('请输入发货时间');fhsj.focus(); return false; }\n" +
        " if(dhsj.value == '')\n" +
        " { alert('请输入到货时间');dhsj.focus();return false; }\n" +
        " if(ydgs.value == '')\n" +
        " { alert('请输入邮递公司名称'); ydgs.focus(); return false; }\n" +
        " if(lxfs.value == '')\n" +
        " { alert('请输入紧急联系电话');lxfs.focus();return false; }\n" +
        " ydfrm.action=\"Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=send&usertype=" + usertype.ToString() + "\";\n" +
        " ydfrm.submit();\n" +
        " return false; \n" +
    " } \n" +
    "</script>";
                        przts += "<form id=\"ydfrm\" name=\"ydfrm\" method=\"post\">";
                        przts += "<table width=\"100%\"><tr><td width=\"40%\">发货时间：</td><td width=\"60%\"><input id=\"fhsj\" type=\"text\" name=\"fhsj\" readonly onclick=\"setday(this)\" style=\"cursor:hand\" /></td></tr>";
                        przts += "<tr><td>到货时间：</td><td><input id=\"dhsj\" type=\"text\" name=\"dhsj\" readonly onclick=\"setday(this)\" style=\"cursor:hand\" /></td></tr>";
                        przts += "<tr><td>快递公司：</td><td><input id=\"ydgs\" type=\"text\" name=\"ydgs\" /></td></tr>";
                        przts += "<tr><td>紧急电话：</td><td><input id=\"lxfs\" type=\"text\" name=\"lxfs\" /></td></tr>";
                        przts += "<tr><td>快递单号：</td><td><input id=\"kddh\" type=\"text\" name=\"kddh\" /></td></tr>";
                        przts += "<tr><td>快递公司电话：</td><td><input id=\"kdgsdh\" type=\"text\" name=\"kdgsdh\" /></td></tr>";
                        przts += "<tr><td>买家联系电话：</td><td><input id=\"mjdh\" type=\"text\" name=\"mjdh\" /></td></tr>";
                        przts += "<tr><td>备    注：</td><td><input id=\"bz\" type=\"text\" name=\"bz\" /></td></tr></table>";
                        przts += "<input type=\"button\" name=\"btn2\" onClick=\"javascript:ydsubmit(document.forms['ydfrm'])\" value=\"卖家发货\" style=\"cursor:hand\" /></form>";
                    }
                    else
                    {
                        // The other party gets only a wait notice in state 2.
                        przts += "<font style='font-size:16px' color=red>请等待卖家发货！</font>";
                    }
                    przts += "</td></tr>";
                    break;
                case 3:
                    przts += "<tr><td align=center>";
                    // State 3: reads the first yx_postform row for this order and HTML-encodes
                    // each value before placing it in read-only inputs; with no row the fields
                    // render empty.
                    string sqlPost = "select * from yx_postform where yx_orderid=" + orderid.ToString();
                    string yx_fhsj = "";
                    string yx_dhsj = "";
                    string yx_ydgs = "";
                    string yx_lxfs = "";
                    string yx_kddh = "";
                    string yx_kdgsdh = "";
                    string yx_msdh = "";
                    string yx_bz = "";
                    SqlDataReader rspost = this.Exsql.Re_dr(sqlPost);
                    if (rspost.Read())
                    {
                        yx_fhsj = Server.HtmlEncode(rspost["yx_fhsj"].ToString());
                        yx_dhsj = Server.HtmlEncode(rspost["yx_dhsj"].ToString());
                        yx_ydgs = Server.HtmlEncode(rspost["yx_ydgs"].ToString());
                        yx_lxfs = Server.HtmlEncode(rspost["yx_lxfs"].ToString());
                        yx_kddh = Server.HtmlEncode(rspost["yx_kddh"].ToString());
                        yx_kdgsdh = Server.HtmlEncode(rspost["yx_kdgsdh"].ToString());
                        yx_msdh = Server.HtmlEncode(rspost["yx_msdh"].ToString());
                        yx_bz = Server.HtmlEncode(rspost["yx_bz"].ToString());
                    }
                    rspost.Close();
                    // Only usertype 0 gets the confirm-receipt button (falg=rel); the rel branch
                    // itself admits only yx_reuserid.
                    if (usertype == 0)
                    {
                        przts += "<table width=\"100%\"><tr><td width=\"40%\">发货时间：</td><td width=\"60%\"><input id=\"fhsj1\" type=\"text\" readonly name=\"fhsj1\" value=\"" + yx_fhsj + "\" /></td></tr>";
                        przts += "<tr><td>到货时间：</td><td><input id=\"dhsj1\" type=\"text\" readonly name=\"dhsj1\" value=\"" + yx_dhsj + "\" /></td></tr>";
                        przts += "<tr><td>快递公司：</td><td><input id=\"ydgs1\" type=\"text\" readonly name=\"ydgs1\" value=\"" + yx_ydgs + "\" /></td></tr>";
                        przts += "<tr><td>紧急电话：</td><td><input id=\"lxfs1\" type=\"text\" readonly name=\"lxfs1\" value=\"" + yx_lxfs + "\" /></td></tr>";
                        przts += "<tr><td>快递单号：</td><td><input id=\"kddh\" type=\"text\" readonly name=\"kddh\" value=\"" + yx_kddh + "\" /></td></tr>";
                        przts += "<tr><td>快递公司电话：</td><td><input id=\"kdgsdh\" type=\"text\" readonly name=\"kdgsdh\" value=\"" + yx_kdgsdh + "\"/></td></tr>";
                        przts += "<tr><td>买家联系电话：</td><td><input id=\"mjdh\" type=\"text\" readonly name=\"mjdh\" value=\"" + yx_msdh + "\"/></td></tr>";
                        przts += "<tr><td>备    注：</td><td><input id=\"bz\" type=\"text\" readonly name=\"bz\" value=\"" + yx_bz + "\"/></td></tr></table>";
                        przts += "<input type=\"button\" name=\"btn3\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=rel';\" value=\"买家确认\" style=\"cursor:hand\" />";
                    }
                    else
                    {
                        // The YX_userid side sees the same stored shipping values with a wait
                        // notice and no button.
                        przts += "<table width=\"100%\"><tr><td width=\"40%\">发货时间：</td><td width=\"60%\"><input id=\"fhsj1\" type=\"text\" readonly name=\"fhsj1\" value=\"" + yx_fhsj + "\" /></td></tr>";
                        przts += "<tr><td>到货时间：</td><td><input id=\"dhsj1\" type=\"text\" readonly name=\"dhsj1\" value=\"" + yx_dhsj + "\" /></td></tr>";
                        przts += "<tr><td>邮递公司：</td><td><input id=\"ydgs1\" type=\"text\" readonly name=\"ydgs1\" value=\"" + yx_ydgs + "\" /></td></tr>";
                        przts += "<tr><td>紧急电话：</td><td><input id=\"lxfs1\" type=\"text\" readonly name=\"lxfs1\" value=\"" + yx_lxfs + "\" /></td></tr>";
                        przts += "<tr><td>快递单号：</td><td><input id=\"kddh\" type=\"text\" readonly name=\"kddh\" value=\"" + yx_kddh + "\"  /></td></tr>";
                        przts += "<tr><td>快递公司电话：</td><td><input id=\"kdgsdh\" type=\"text\" readonly name=\"kdgsdh\" value=\"" + yx_kdgsdh + "\"/></td></tr>";
                        przts += "<tr><td>买家联系电话：</td><td><input id=\"mjdh\" type=\"text\" readonly name=\"mjdh\" value=\"" + yx_msdh + "\" /></td></tr>";
                        przts += "<tr><td>备    注：</td><td><input id=\"bz\" type=\"text\" readonly name=\"bz\" value=\"" + yx_bz + "\"  /></td></tr></table>";
                        przts += "<font color=red>请等待买家确认！</font>";
                    }
                    przts += "</td></tr>";
                    break;
                // State 4: both sides get a finish button to falg=end; the YX_userid side's URL
                // also carries usertype.
                case 4:
                    if (usertype == 0)
                    {
                        przts += "<tr><td align=center><input type=\"button\" name=\"btn5\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=end';\" value=\"完成交易\" style=\"cursor:hand\" /></td></tr>";
                    }
                    else
                    {
                        przts += "<tr><td align=center><input type=\"button\" name=\"btn5\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=end&usertype=" + usertype.ToString() + "';\" value=\"完成交易\" style=\"cursor:hand\" /></td></tr>";
                    }
                    break;

                case 5:
                    przts += "<tr><td align=center><font color=red>您好！此笔交易已成功完成！</font></td></tr>";
                    break;
                // Also reached for state 6 and any unknown value.
                default:
                    przts += "<tr><td align=center><font color=red>您好！此笔交易已关闭！</font></td></tr>";
                    break;

            }

        }
        else
        {
            // Response.End stops the request here, so no template is rendered for a missing order.
            DrabeTra.DrabeTra_fc.Show_Msg("参数错误");
            Response.End();
        }
        string html = "";

        StringBuilder sbd = new StringBuilder();
        DrabeTra_CMS pub = new DrabeTra_CMS();
        ArticleCMS pub1 = new ArticleCMS();
        // The template goes through the CMS tag passes in this order; the page-specific
        // placeholders are replaced afterwards, so the HTML built above is not run through those
        // passes.
        html = pub.GetAllTag("Pay_state_info");
        html = pub1.GetUserTag(html);
        html = pub1.ReplaceHtmlTag(html);
        html = pub.GetUserTag(html);
        html = pub.ReplaceHtmlTag(html);
        html = pub.GetStaticTag(html);
        // Page-specific placeholders: the order table, the progress and action rows, and the
        // current-step text.
        html = html.Replace("{$YX_OrderInfo$}", sb.ToString());
        html = html.Replace("{$YX_czts$}", przts.ToString());
        html = html.Replace("{$Hope_Jyzt$}", Hope_Jyzt.ToString());
        sbd.Append(html);
        // Hope_Jyzt fills both {$Hope_Jyzt$} and {$Hope_Context$}; the brand placeholder is
        // blanked and the skin name comes from the CMS object.
        sbd.Replace("{$Hope_Context$}", Hope_Jyzt);
        sbd.Replace("{$Hope_Brand$}", "");
        sbd.Replace("{$Hope_Type$}", "商品购买流程");
        sbd.Replace("{$Hope_Skin$}", pub.SitSkinName());
        Response.Write(sbd.ToString());
    }
    /// <summary>
    /// Maps the product's yx_jyfs number, looked up by the id field (YX_proID), to its display
    /// label: 1 and 2 are the two bank-transfer modes, 3 the site guarantee, 4 to 6 online
    /// gateways. Any other value, including 0 for a missing product, gives an empty string.
    /// Page_Load uses it for the trade-type row.
    /// </summary>
    public string jyfs()
    {
        int jyfstype = this.Exsql.YX_Execint("select yx_jyfs from yx_product where yx_id=" + id.ToString() + "");
        int isguaoo = this.Exsql.YX_Execint("select yx_guaopen from YX_WebInfo");
        string Hope_Html = "";

        if (jyfstype == 1)
        {
            Hope_Html += "款到发货";
        }
        else if (jyfstype == 2)
        {
            Hope_Html += "货到付款";
        }
        else if (jyfstype == 3)
        {
            Hope_Html += "官方担保";
            return Hope_Html;

        }
        else if (jyfstype == 4)
        {
            Hope_Html += "支付宝支付";
        }
        else if (jyfstype == 5)
        {
            Hope_Html += "网银在线支付";
        }
        else if (jyfstype == 6)
        {
            Hope_Html += "财付通支付";
        }
        return Hope_Html;


    }
    /// <summary>
    /// Same mapping as jyfs without the YX_WebInfo query. Page_Load compares its result with the
    /// labels for modes 1 and 2; each call runs a fresh query, and the progress list calls it up to
    /// twice per state check.
    /// </summary>
    public string jyfss()
    {
        int jyfstype = this.Exsql.YX_Execint("select yx_jyfs from yx_product where yx_id=" + id.ToString() + "");
        string Hope_Html = "";

        if (jyfstype == 1)
        {
            Hope_Html += "款到发货";
        }
        else if (jyfstype == 2)
        {
            Hope_Html += "货到付款";
        }
        else if (jyfstype == 3)
        {
            Hope_Html += "官方担保";
            return Hope_Html;
        }
        else if (jyfstype == 4)
        {
            Hope_Html += "支付宝支付";
        }
        else if (jyfstype == 5)
        {
            Hope_Html += "网银在线支付";
        }
        else if (jyfstype == 6)
        {
            Hope_Html += "财付通支付";
        }
        return Hope_Html;

    }
    /// <summary>
    /// Builds the action rows for a usertype 0 viewer from the product's payment mode and the order
    /// state start. zt is 1 when the viewer is not yx_reuserid and gates the confirm-order link for
    /// modes 1 and 2. zftype 1 is what this page's xiugai, hd and otherpay branches write; with
    /// zftype 0, mode-4 links point to the external provider's trade pages using zfborderid.
    /// Combinations not matched yield an empty string.
    /// </summary>
    public string zxzf(int proid, int start, string zfborderid, int zftype)
    {
        int selluserid = 0;
        int zt = 0;
        string sqlzt = "select yx_reuserid,YX_Proid from YX_OrderForm where yx_id=" + this.orderid + "";
        SqlDataReader rszt = this.Exsql.Re_dr(sqlzt);
        if (rszt.Read())
        {
            selluserid = Convert.ToInt32(rszt["yx_reuserid"].ToString());
        }
        rszt.Close();
        if (this.userid != selluserid)
        {
            zt = 1;
        }
        else
        {
            zt = 0;
        }
        // The mode is looked up by the proid argument taken from the order row, not by the
        // request's YX_proID.
        string sql = "select yx_jyfs from yx_product where yx_id=" + proid.ToString();
        int vip = this.Exsql.YX_Execint("select yx_guaopen from YX_WebInfo");
        int jyfstype = 0;
        SqlDataReader rs = this.Exsql.Re_dr(sql);
        if (rs.Read())
        {
            jyfstype = Convert.ToInt32(rs[0]);
        }
        rs.Close();
        rs.Dispose();
        string Hope_Html = "";
        string brtml = "";
        // Mode 3: the site-guarantee link to falg=xiugai appears only in state 1.
        if (jyfstype == 3)
        {
            if (start == 1)
            {
                Hope_Html = "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=xiugai&orderid=" + orderid + ">官方担保</a></div></td></tr>";
            }
            else
            {
                Hope_Html = "";
            }
        }
        // Modes 2 and 1 in state 1: a confirm-order link to falg=hd for viewers who are not
        // yx_reuserid; the hd branch then admits only YX_userid.
        if (jyfstype == 2 && start == 1)
        {
            if (zt == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=hd&orderid=" + orderid + ">确认订单</a></div>" + brtml + "</td></tr>";
            }
            else
            {
                Hope_Html = Hope_Html + "";
            }
        }
        if (jyfstype == 1 && start == 1)
        {
            if (zt == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=hd&orderid=" + orderid + ">确认订单</a></div>" + brtml + "</td></tr>";
            }
            else
            {
                Hope_Html = Hope_Html + "";
            }
        }

        // Mode 4: state 1 offers the external payment page with the order and product ids; states
        // 2 to 4 show either external trade-page links (zftype 0) or this page's own send,
        // receive-confirm and finished rows (zftype 1).
        if (jyfstype == 4)
        {
            if (start == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/Alipay/StandardPay.aspx?yx_id=" + orderid + "&YX_proID=" + pro_id + " target=_blank>支付宝支付</a></div>" + brtml + "</td></tr>";
            }
            else if (start == 2 && zftype == 0)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>查看</a></div></td></tr>";
            }
            else if (start == 3 && zftype == 0)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/dealing_got_products.htm?trade_no=" + zfborderid + " target=_blank>确认收货</a></div></td></tr>";
            }
            else if (start == 2 && zftype == 1)
            {
                if (this.usertype == 1)
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else
                {
                    Hope_Html = Hope_Html + "";
                }
            }
            else if (start == 3 && zftype == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
            }
            else if (start == 4 && zftype == 0)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>交易完成</a></div></td></tr>";
            }
            else if (start == 4 && zftype == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
            }
        }
        else if (jyfstype == 5)
        {
            // Mode 5: state 1 links to the gateway's send page with the order id as v_oid; later
            // states add rows only when zftype is 1.
            if (start == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/chinabank/Send.aspx?falg=user&v_oid=" + orderid + " target=_blank>网银在线</a></div>" + brtml + "</td></tr>";
            }
            else if (start == 2 && zftype == 1)
            {
                if (this.usertype == 1)
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else
                {
                    Hope_Html = Hope_Html + "";
                }
            }
            else if (start == 3 && zftype == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
            }
            else if (start == 4 && zftype == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
            }
        }
        else if (jyfstype == 6)
        {
            // Mode 6, state 1: PayType decides which links appear, and cfttype.False adds nothing.
            // States 2 to 4 ignore zftype.
            if (start == 1)
            {
                cfttype a=this.PayType();
                if (a == cfttype.Shop)//通过检测只有即时到账类型的
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(财付通即时到账)\">即时到账</a></div>" + brtml + "</td></tr>";
                }
                else if (a == cfttype.Qq)//只有中介担保类型的
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(财付通中介担保)\">中介担保</a></div>" + brtml + "</td></tr>";
                }
                else if(a==cfttype.True)//两种类型都有的
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(财付通即时到账)\">即时到账</a></div>" + brtml + "</td></tr>";
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(财付通中介担保)\">中介担保</a></div>" + brtml + "</td></tr>";
                }
              
            }
            else if (start == 2)
            {
                if (this.usertype == 1)
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else
                {
                    Hope_Html = Hope_Html + "";
                }
            }
            else if (start == 3)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
            }
            else if (start == 4)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
            }

        }
        return Hope_Html;
    }
    /// <summary>
    /// Counterpart of zxzf for the usertype 1 viewer, with the same lookups and gates. Differences:
    /// mode 4 in state 1 labels the payment link as waiting for the buyer's payment, and with
    /// zftype 0 state 2 links to the provider's ship page; modes 5 and 6 in states 2 to 4 add send,
    /// receive-confirm and finished rows regardless of zftype and usertype.
    /// </summary>
    public string zxzf2(int proid, int start, string zfborderid, int zftype)
    {
        int selluserid = 0;
        int zt = 0;
        string sqlzt = "select yx_reuserid,YX_Proid from YX_OrderForm where yx_id=" + this.orderid + "";
        SqlDataReader rszt = this.Exsql.Re_dr(sqlzt);
        if (rszt.Read())
        {
            selluserid = Convert.ToInt32(rszt["yx_reuserid"].ToString());
        }
        rszt.Close();
        if (this.userid != selluserid)
        {
            zt = 1;
        }
        else
        {
            zt = 0;
        }
        string sql = "select yx_jyfs from yx_product where yx_id=" + proid.ToString();
        int vip = this.Exsql.YX_Execint("select yx_guaopen from YX_WebInfo");
        int jyfstype = 0;
        SqlDataReader rs = this.Exsql.Re_dr(sql);
        if (rs.Read())
        {
            jyfstype = Convert.ToInt32(rs[0]);
        }
        rs.Close();
        rs.Dispose();
        string Hope_Html = "";
        string brtml = "";
        if (jyfstype == 3)
        {
            if (start == 1)
            {
                Hope_Html = "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=xiugai&orderid=" + orderid + ">官方担保</a></div></td></tr>";
            }
            else
            {
                Hope_Html = "";
            }
        }
        // zt here is 1 whenever the viewer is not yx_reuserid, which includes the usertype 1
        // viewer unless the same member is both parties.
        if (jyfstype == 2 && start == 1)
        {
            if (zt == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=hd&orderid=" + orderid + ">确认订单</a></div>" + brtml + "</td></tr>";
            }
            else
            {
                Hope_Html = Hope_Html + "";
            }
        }
        if (jyfstype == 1 && start == 1)
        {
            if (zt == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=hd&orderid=" + orderid + ">确认订单</a></div>" + brtml + "</td></tr>";
            }
            else
            {
                Hope_Html = Hope_Html + "";
            }
        }
        if (jyfstype == 4)
        {
            if (start == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/Alipay/StandardPay.aspx?yx_id=" + orderid + "&YX_proID=" + pro_id + " target=_blank  target=_blank>等待买家付款</a></div>" + brtml + "</td></tr>";
            }
            else if (start == 2 && zftype == 0)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/seller_send_goods.htm?trade_no=" + zfborderid + " target=_blank>点击发货</a></div></td></tr>";
            }
            else if (start == 3 && zftype == 0)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>查看</a></div></td></tr>";
            }
            else if (start == 2 && zftype == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
            }
            else if (start == 3 && zftype == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
            }
            else if (start == 4 && zftype == 0)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>交易完成</a></div></td></tr>";
            }
            else if (start == 4 && zftype == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
            }
        }
        if (jyfstype == 5)
        {
            if (start == 1)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/chinabank/Send.aspx?falg=user&v_oid=" + orderid + " target=_blank  target=_blank>网银在线</a></div>" + brtml + "</td></tr>";
            }
            else if (start == 2)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
            }
            else if (start == 3)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
            }
            else if (start == 4)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
            }
        }
        if (jyfstype == 6)
        {
            if (start == 1)
            {
                cfttype a=this.PayType();
                if (a == cfttype.Shop)//通过检测只有即时到账类型的
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(财付通即时到账)\">即时到账</a></div>" + brtml + "</td></tr>";
                }
                else if (a == cfttype.Qq)//只有中介担保类型的
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(财付通中介担保)\">中介担保</a></div>" + brtml + "</td></tr>";
                }
                else if (a == cfttype.True)//两种类型都有的
                {
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank  title=\"(财付通即时到账)\">即时到账</a></div>" + brtml + "</td></tr>";
                    Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank  title=\"(财付通中介担保)\">中介担保</a></div>" + brtml + "</td></tr>";
                }
              
            }
            else if (start == 2)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
            }
            else if (start == 3)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
            }
            else if (start == 4)
            {
                Hope_Html = Hope_Html + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
            }

        }
        return Hope_Html;
    }
    /// <summary>
    /// Lists each bank-card row of the seller of the product named by pro_id, found through
    /// yx_product.yx_userid, as a nested table inside one dashed-border table. With no cards it
    /// still returns the empty outer table. It opens Exsql at the start and closes it at the end,
    /// which Page_Load accounts for by reopening the connection later.
    /// </summary>
    public string BankList()
    {

        this.Exsql.Open();
        string bank1 = "";
        string sql = "";
        // The seller id comes from a nested scalar query on the product and is then concatenated
        // into the card query.
        sql = "select * from yx_bankcard where yx_userid=" + this.Exsql.YX_Execint("select yx_userid from yx_product where yx_id=" + pro_id + "") + "";
        SqlDataReader rs = this.Exsql.Re_dr(sql);
        bank1 += "<table width=100% border=0 cellpadding=0 cellspacing=0 style=\"BORDER-RIGHT: #666666 1px dashed; BORDER-TOP: #666666 1px; FONT-SIZE: 12px; FILTER: alpha(opacity=90); BORDER-LEFT: #666666 1px dashed; BORDER-BOTTOM: #666666 1px dashed; FONT-FAMILY: Verdana, \"宋体\", \"黑体\", \"楷体_GB2312\",; BACKGROUND-COLOR: #ffffff\">";
        while (rs.Read())
        {
            bank1 += "<tr><td width=\"100%\" valign=\"middle\" style=\"BORDER-BOTTOM: #000000 1px dashed\"><table><tr><td align=right>开户银行：</td><td>" + rs["yx_bankname"].ToString() + "</td></tr><tr><td align=right>账 &nbsp;&nbsp;&nbsp;&nbsp;号：</td><td>" + rs["yx_cardno"].ToString() + "</td></tr><tr><td align=right>开 户 人：</td><td>" + rs["yx_name"].ToString() + "</td></tr></table></td></tr>";
        }
        bank1 += "</table>";
        rs.Close();
        this.Exsql.Close();
        return bank1;
    }
    /// <summary>
    /// Returns the user's name followed by the yx_userqq value in brackets, both HTML-encoded; when
    /// that value is non-empty it appends pub.dis_userQQ's markup for the raw user name. Returns an
    /// empty string when no row matches.
    /// </summary>
    public string userinfo(int yx_userid)
    {
        DrabeTra_CMS pub = new DrabeTra_CMS();
        string sql = "select yx_user,yx_userqq from yx_userinfo where yx_userid=" + yx_userid + "";
        SqlDataReader rs = this.Exsql.Re_dr(sql);
        string bank1 = "";
        if (rs.Read())
        {
            bank1 += Server.HtmlEncode(rs["yx_user"].ToString());
            bank1 += "(" + Server.HtmlEncode(rs["yx_userqq"].ToString()) + ")";
            // ToString on a database NULL yields an empty string, so NULL and empty values both
            // skip the extra markup.
            if (rs["yx_userqq"].ToString() != null && rs["yx_userqq"].ToString() != "")
            {
                bank1 += pub.dis_userQQ(rs["yx_user"].ToString());
            }
        }
        return bank1;
    }

    //付款方式，使用哪种方式返回哪种
    private cfttype PayType()
    {
        // Looks up an enabled (YX_HankOk=1) online-payment record for the named provider,
        // belonging to the order's YX_userid; no record gives cfttype.False.
        string sql = "Select * from YX_Onlinepayment where YX_HankOk=1 and YX_HankName='财付通' and YX_userid=(select YX_userid from YX_OrderForm where YX_ID='" + this.orderid + "')";
        SqlDataReader rs = this.Exsql.Re_dr(sql);
        string caifutongUser = "";
        string caifutongKey = "";
        string caifutongZH = "";
        // Only the first matching record is used.
        if (rs.Read())
        {
            caifutongUser = rs["YX_CaiFuTongUser"].ToString();
            caifutongKey = rs["YX_CaiFuTongKey"].ToString();
            caifutongZH = rs["YX_CaiFuTongZH"].ToString();
        }
        else
        {
            rs.Close();
            return cfttype.False;
        }
        rs.Close();
        // Checked in this order: all three fields set gives True; otherwise a non-empty
        // YX_CaiFuTongZH gives Qq; otherwise user and key both set gives Shop; anything else gives
        // False. E.g. ZH empty with user and key set gives Shop, and ZH set with key empty gives
        // Qq.
        if (caifutongZH != "" && caifutongUser != "" && caifutongKey != "")
        {
            return cfttype.True;
        }
        else if (caifutongZH != "")
        {
            return cfttype.Qq;
        }
        else if (caifutongUser != "" && caifutongKey != "")
        {
            return cfttype.Shop;
        }
        return cfttype.False;
    }

}
