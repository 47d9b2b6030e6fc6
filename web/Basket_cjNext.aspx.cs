using System;
using System.Data;
using RALTAFEN.ProductPages;
using DrabeTra;
using System.Data.SqlClient;
using DrabeTraEmail;
using System.Web.UI;
using System.Web.UI.WebControls;
using PetShop.Model;

/// <summary>
/// Takes the form posted from Basket_cj, resolves the shipping address and shipping cost, and
/// inserts a bid row into YX_paipai.
/// </summary>
public class Basket_cjNext : System.Web.UI.Page
{
    private DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    private int yx_id;
    private int news;
    private int checkd;
    private int yx_yhdyf;
    private int yhfs;
    private int userid;
    private int dz;
    private int dl;
    private double price;
    private string yx_userproname="";
    private string yx_userprotel = "";
    private string yx_userproaddress = "";
    private string yx_userpropost = "";
    private string yhjg = "";
    private string yx_userpromoble = "";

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
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)  //检测登陆
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
        else
        {
            userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
        }


        if (!IsPostBack)
        {
            string sql = "";

            if (Request["yx_id"] != null && Request["yx_id"] != "")
            {
                // A non-numeric yx_id throws here.
                yx_id = Convert.ToInt32(Request["yx_id"]);
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "~/index.html");
                Response.End();
            }
            // news, dz and dl stay 0 when absent. Only news 1 means a saved address was picked.
            if (Request["news"] != null && Request["news"] != "")
            {
                news = Convert.ToInt32(Request["news"]);
            }
            if (Request["dz"] != null && Request["dz"] != "")
            {
                dz = Convert.ToInt32(Request["dz"]);
            }
            if (Request["dl"] != null && Request["dl"] != "")
            {
                dl = Convert.ToInt32(Request["dl"]);
            }
            double dwPrice = 0;
            double dwtempprice = 0;
            // dl 1 is a proxy bid. dwPrice must be at least dq_price. If dwPrice is missing it is
            // 0, so any positive dq_price is rejected. For example, with dq_price 105, dwPrice 120
            // is stored as the bid and dwPrice 100 is refused. Equal values are accepted.
            if (dl == 1)
            {
                if (Request["dwPrice"] != null)
                {
                    dwPrice = Convert.ToDouble(Request["dwPrice"]);
                }
                dwtempprice = Convert.ToDouble(Request["dq_price"]);

                if (dwtempprice > dwPrice)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你设置的代理价小于了当前的价格!");
                    Response.End();
                }
                else
                {
                    price = dwPrice;
                }
            }
            else
            {
                price = Convert.ToDouble(Request["dq_price"]);
            }

            // Absent checkd converts to 0, so the typed address is not saved.
            checkd = Convert.ToInt32(Request["checkd"]);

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

                if (checkd == 1)
                {
                    sql = "select count(yx_id) from yx_promanger where yx_userid=" + userid + "";
                    int coun = Exsql.YX_Execint(sql);
                    // The address is saved only while the user has fewer than 10. At 10 or more it
                    // is still used for this bid.
                    if (coun < 10)
                    {
                        // Quotes are doubled to keep the values inside the string literals.
                        sql = "insert into yx_promanger(yx_userid,yx_userproname,yx_userprotel,yx_userproaddress,yx_userpropost,yx_userpromoble) values('" + userid + "','" + yx_userproname.Replace("'", "''") + "','" + yx_userprotel.Replace("'", "''") + "','" + yx_userproaddress.Replace("'", "''") + "','" + yx_userpropost.Replace("'", "''") + "','" + yx_userpromoble.Replace("'", "''") + "')";
                        Exsql.YX_ExecSql(sql);
                    }
                }
            }
            else
            {
                // Filtering by userid as well means a dz that belongs to another user returns no
                // row, leaving the address fields empty.
                sql = "select * from yx_promanger where yx_id=@p0 and yx_userid=@p1";
                Exsql.Open();
                SqlDataReader dr = Exsql.Re_dr(sql, dz, userid);
                if (dr.Read())
                {
                    yx_userproname = dr["yx_userproname"].ToString();
                    yx_userprotel = dr["yx_userprotel"].ToString();
                    yx_userproaddress = dr["yx_userproaddress"].ToString();
                    yx_userpropost = dr["yx_userpropost"].ToString();
                    yx_userpromoble = dr["yx_userpromoble"].ToString();
                }
                dr.Close();
                dr.Dispose();
            }
            Exsql.Close();

            Exsql.Open();

            yx_yhdyf = Convert.ToInt32(Request["yx_yhdyf"]);
            // Anything other than 2 records a shipping cost of "0".
            if (yx_yhdyf == 2)
            {
                yhfs = Convert.ToInt32(Request["yhfs"]);
                yhjg = returnyf(yx_id, yhfs);
                // returnyf leaves its reader open. Closing and reopening resets the connection
                // before the next reader.
                Exsql.Close();
                Exsql.Open();
            }
            else
            {
                yhjg = "0";
            }

            #region//factor begin
            string proname = "";
            int prouserid = 0;
            DateTime yx_beginning = System.DateTime.Now;
            DateTime yx_ending = System.DateTime.Now;
            sql = "select yx_productname,yx_userid,yx_addtime,yx_proyxq from yx_product where yx_veri=1 and yx_id=" + yx_id + "";
            SqlDataReader dr1 = Exsql.Re_dr(sql);
            if (dr1.Read())
            {
                proname = dr1[0].ToString();
                prouserid = Convert.ToInt32(dr1[1]);

                yx_beginning = Convert.ToDateTime(dr1["yx_addtime"]);
                // The end time is the listing time plus yx_proyxq days. For example, a listing
                // added at 10:00 with yx_proyxq 7 ends at 10:00 seven days later.
                yx_ending = yx_beginning.AddDays(Convert.ToInt32(dr1["yx_proyxq"]));
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "../index.html");
                // Only a product with yx_veri=1 can receive a bid.
                Response.End();
            }
            dr1.Close();
            dr1.Dispose();
            Exsql.Close();

            Exsql.Open();

            #endregion//factor closed

            #region/俩次随机数
            // The parts are joined without padding and seconds are left out. For example, month 1,
            // day 12 and month 11, day 2 both contribute "112".
            string RandomNum =
                    System.DateTime.Now.Year.ToString()
                    + System.DateTime.Now.Month.ToString()
                    + System.DateTime.Now.Day.ToString()
                    + System.DateTime.Now.TimeOfDay.Hours.ToString()
                    + System.DateTime.Now.TimeOfDay.Minutes.ToString()
                    + System.DateTime.Now.TimeOfDay.Milliseconds.ToString();
            #endregion//俩次随机数


            #region/生成订单

            // yx_userid holds the seller (prouserid) and yx_reuserid holds the bidder. Basket_cj
            // takes max(yx_reusercj) as the current price.
            sql = "insert into YX_paipai (yx_orderformid,yx_proid,yx_proname,yx_userid,yx_reuserid,yx_reusercj,yx_sumcount,yx_orderstart,yx_adddate,YX_RGoodsUser,yx_userpromoble,YX_RGoodsTel,YX_RGoodsAddr,YX_RGoodsCode,YX_DGoodsType,YX_DGoodsPrice,YX_EndDate) values ";
            sql = sql + " (@yx_orderformid,@yx_proid,@yx_proname,@yx_userid,@yx_reuserid,@yx_reusercj,@yx_sumcount,@yx_orderstart,@yx_adddate,@YX_RGoodsUser,@yx_userpromoble,@YX_RGoodsTel,@YX_RGoodsAddr,@YX_RGoodsCode,@YX_DGoodsType,@YX_DGoodsPrice,@YX_EndDate)";
            SqlCommand cmd = new SqlCommand(sql, Exsql.con);

            cmd.Parameters.Add(new SqlParameter("@yx_orderformid", SqlDbType.VarChar, 200));
            cmd.Parameters["@yx_orderformid"].Value = RandomNum;
            cmd.Parameters.Add(new SqlParameter("@yx_proid", SqlDbType.Int));
            cmd.Parameters["@yx_proid"].Value = yx_id;
            cmd.Parameters.Add(new SqlParameter("@yx_proname", SqlDbType.VarChar, 50));
            cmd.Parameters["@yx_proname"].Value = proname;
            cmd.Parameters.Add(new SqlParameter("@yx_userid", SqlDbType.Int));
            cmd.Parameters["@yx_userid"].Value = prouserid;
            cmd.Parameters.Add(new SqlParameter("@yx_reuserid", SqlDbType.Int));
            cmd.Parameters["@yx_reuserid"].Value = userid;
            cmd.Parameters.Add(new SqlParameter("@yx_reusercj", SqlDbType.VarChar, 50));
            // The double bid is sent through a VarChar parameter as its string form.
            cmd.Parameters["@yx_reusercj"].Value = price;
            cmd.Parameters.Add(new SqlParameter("@yx_sumcount", SqlDbType.Int));
            cmd.Parameters["@yx_sumcount"].Value = 1;
            cmd.Parameters.Add(new SqlParameter("@yx_orderstart", SqlDbType.Int));
            cmd.Parameters["@yx_orderstart"].Value = 1;
            cmd.Parameters.Add(new SqlParameter("@yx_adddate", SqlDbType.DateTime));
            cmd.Parameters["@yx_adddate"].Value = DateTime.Now;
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
            cmd.Parameters.Add(new SqlParameter("@YX_DGoodsType", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_DGoodsType"].Value = yx_yhdyf;
            cmd.Parameters.Add(new SqlParameter("@YX_DGoodsPrice", SqlDbType.Float));
            cmd.Parameters["@YX_DGoodsPrice"].Value = Convert.ToDouble(yhjg);
            cmd.Parameters.Add(new SqlParameter("@YX_EndDate", SqlDbType.DateTime));
            cmd.Parameters["@YX_EndDate"].Value = yx_ending;

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // The connection is closed whether the insert succeeds or throws.
                Exsql.Close();
            }
            cmd.Dispose();
            DrabeTra.DrabeTra_fc.Show_Msg("出价成功!", "ShowProduct.aspx?YX_MID=" + yx_id + "");

            #endregion
        }
    }

    /// <summary>
    /// yhfs 1 selects yx_py and any other value selects yx_kd. Returns an empty string when no
    /// product row exists. The reader is not closed here.
    /// </summary>
    public string returnyf(int yx_id, int yhfs)
    {
        string sql = "select top 1 yx_py,yx_kd from yx_product where yx_id=" + yx_id + "";
        SqlDataReader dr = Exsql.Re_dr(sql);
        string yf = "";
        if (dr.Read())
        {
            if (yhfs == 1)
            {
                yf = dr[0].ToString();
            }
            else
            {
                yf = dr[1].ToString();
            }
        }
        return yf;
    }
}
