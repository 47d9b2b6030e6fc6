/*
 * Handles the ratings each side leaves once an order in yx_orderform reaches yx_orderstart 5. On
 * first load the action query value picks the work. With no action, two lists are bound: orders
 * where the member is yx_reuserid and yx_ispj is not 1, and orders where the member is yx_userid
 * and yx_ispj2 is not 1. pj and pj2 show the two rating panels, and Add and Add2 save a posted
 * rating. addssband and addssband2 emit hidden inputs under the names insert and insert2 read
 * back. Each save re-checks the order, inserts into yx_sell, sets the order's flag, and moves the
 * other party's yx_credit or YX_bcredit by one or by zero.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Standny.WebControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;

public partial class VipUser_yx_cerdpj : System.Web.UI.Page
{
   DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    /// <summary>
    /// insert and insert2 build their SQL in a local StringBuilder of the same name, not in this
    /// field.
    /// </summary>
    StringBuilder sb = new StringBuilder();

    public int sgoodida = 0;
    public int smiida = 0;
    public int sporida = 0;
    public int goodida = 0;
    public int miida = 0;
    public int porida = 0;

    public int ysgoodida = 0;
    public int ysmiida = 0;
    public int ysporida = 0;
    public int ygoodida = 0;
    public int ymiida = 0;
    public int yporida = 0;

    public int lsgoodida = 0;
    public int lsmiida = 0;
    public int lsporida = 0;
    public int lgoodida = 0;
    public int lmiida = 0;
    public int lporida = 0;

    public int cerdit = 0;
    public int bcredit = 0;
    public string sgoodage = "";
    public string sporage = "";
    public string goodage = "";
    public string poage = "";

    public float sum1;
    public float sum2;
    public float sum3;
    public float sum4;
    public float sum5;
    public float sum6;
    public float sum7;
    public float sum8;
    public float sum9;
    public float sum10;
    public float sum11;
    public float sum12;
    public float sum13;
    public float sum14;

    protected void Page_Load(object sender, EventArgs e)
    {

        // Each action is tested with its own if, but a single string can match only one of them.
        if (!IsPostBack)
        {
            string action = "";

            if (Request["action"] != null)
            {
                action = Request["action"].ToString();
            }
            // With no action both grids are bound; each then pages through its own pager handler.
            if (action == "")
            {
                Panel1.Visible = true;
                Panel3.Visible = true;
                manage_band();
                manage_band2();
            }
            if (action == "pj")
            {
                Panel2.Visible = true;
            }
            if (action == "pj2")
            {
                Panel4.Visible = true;

            }
            // The Add actions save and report through Show_Msg; they run only on a request that is
            // not a postback.
            if (action == "Add")
            {
                insert();

            }
            if (action == "Add2") 
            {
                insert2();
            }
        } 
               
    }

    public string addssband()
    {
        int orderid = 0;
        // Without orderid a message is shown and the query still runs with 0. A non-numeric
        // orderid throws here, before the try.
        if (Request["orderid"] != null)
        {
            orderid = Convert.ToInt32(Request["orderid"]);
        }
        else
        {
            DrabeTra_fc.Show_Msg("参数错误");
        }
        // Only an order where the member is yx_reuserid and has not rated matches. A NULL yx_ispj
        // does not match either, since NULL <> 1 is not true in SQL.
        string sql = "select yx_id,yx_proid,yx_proname,yx_userid from yx_orderform where yx_id=@yx_id and yx_reuserid=@yx_reuserid and yx_ispj<>1";
        string returnstring = "";
        int yx_userid = 0;
       
        try
        {
            SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
            cmd.Parameters.AddWithValue("@yx_id", orderid);
            cmd.Parameters.AddWithValue("@yx_reuserid", top_vip1.user_id);
            Exc_sql.Open();
            SqlDataReader sdr = cmd.ExecuteReader();
            if (sdr.Read())
            {
                
                // These hidden fields carry the names insert reads. insert reloads the user and
                // product from the order itself, so of these fields only yx_orderid decides which
                // order is rated.
                returnstring = returnstring + "<input type=hidden value=" + sdr["yx_id"].ToString() + " name=yx_orderid><input type=hidden value=" + sdr["yx_userid"].ToString() + " name=yx_userid><input type=hidden value=" + sdr["yx_proid"].ToString() + " name=YX_proid><input type=hidden value=" + sdr["yx_userid"].ToString() + " name=yx_id>";

                // yx_userid stays 0 when no order matched, and the name lookup below then runs for
                // user 0.
                yx_userid = Convert.ToInt32(sdr["yx_userid"].ToString());
                // The product name is HTML-encoded; the product id is written into the link as
                // read.
                Label2.Text = "<a href=../showProduct.aspx?YX_MID=" + sdr["yx_proid"] + " target=_blank>" + Server.HtmlEncode(sdr["yx_proname"].ToString()) + "</a>";
            }
            sdr.Close();
            sdr.Dispose();

            Label1.Text = Convert.ToString(Exc_sql.YX_GetObj("select yx_user from YX_UserInfo where yx_userid = " + yx_userid + ""));
                 Exc_sql.Close();
        }
        catch (Exception ex)
        {
            // Errors are rethrown as a plain Exception that keeps only the message.
            throw new Exception(ex.Message);
        }
        finally
        {
            // Close runs here again, so it is also reached when the reader or the lookup throws.
            Exc_sql.Close();
        }
   

        return returnstring.ToString();
    }
 public string addssband2()
    {
        int orderid = 0;
        if (Request["orderid"] != null)
        {
            orderid = Convert.ToInt32(Request["orderid"]);
        }
        else
        {
            DrabeTra_fc.Show_Msg("参数错误");
        }
        // Mirrors addssband for the other side: the member is yx_userid, the counterpart is
        // yx_reuserid, and the flag checked is yx_ispj2.
        string sql = "select yx_id,yx_proid,yx_proname,yx_reuserid  from yx_orderform where yx_id=@yx_id and yx_userid=@yx_userid and yx_ispj2<>1";
        string returnstring = "";

        try
        {
            SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
            cmd.Parameters.AddWithValue("@yx_id", orderid);
            cmd.Parameters.AddWithValue("@yx_userid", top_vip1.user_id);
            Exc_sql.Open();
            SqlDataReader sdr = cmd.ExecuteReader();
            if (sdr.Read())
            {

                returnstring = returnstring + "<input type=hidden value=" + sdr["yx_id"].ToString() + " name=yx_orderid><input type=hidden value=" + sdr["yx_reuserid"].ToString() + " name=yx_userid><input type=hidden value=" + sdr["yx_proid"].ToString() + " name=YX_proid><input type=hidden value=" + sdr["yx_reuserid"].ToString() + " name=yx_id>";

                // Label3 shows the counterpart's numeric id, not a name looked up as addssband
                // does for Label1.
                Label3.Text = sdr["yx_reuserid"].ToString();
                Label4.Text = "<a href=../showProduct.aspx?YX_MID=" + sdr["yx_proid"] + " target=_blank>" + Server.HtmlEncode(sdr["yx_proname"].ToString()) + "</a>";
            }
            sdr.Close();
            sdr.Dispose();
            Exc_sql.Close();
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }


        return returnstring.ToString();
    }
  
    private void manage_band()
    {

        try
        {
            int ii = 1;
            string sortString = "yx_orderdate";
            string stP_Fields = "yx_id,yx_proid,yx_proname,yx_userid";
            // Lists the orders the member can rate from the yx_reuserid side: status 5 and yx_ispj
            // not 1.
            string Tj = " yx_reuserid=" + top_vip1.user_id + " and yx_orderstart=5 and yx_ispj<>1";
            sortString = "yx_orderdate";
            ii = 1;
            Pager.Paging(dg1, WebPager1, "yx_orderform", sortString, ii, sortString, Tj, this.WebPager1.PageSize, this.WebPager1.CurrentPageIndex, stP_Fields);
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        this.WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }

    private void manage_band2()
    {

        try
        {
            int ii = 1;
            string sortString = "yx_orderdate";
            string stP_Fields = "yx_id,yx_proid,yx_proname,yx_reuserid";
            // Same list from the yx_userid side, checked against yx_ispj2 and paged by WebPager2.
            string Tj = " yx_userid=" + top_vip1.user_id + " and yx_orderstart=5 and yx_ispj2<>1";
            sortString = "yx_orderdate";
            ii = 1;
            Pager.Paging(DataGrid1, WebPager2, "yx_orderform", sortString, ii, sortString, Tj, this.WebPager2.PageSize, this.WebPager2.CurrentPageIndex, stP_Fields);
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    protected void WebPager2_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs ee)
    {
        this.WebPager2.CurrentPageIndex = ee.NewPageIndex;
        manage_band2();
    }

    protected void insert()
    {
        // Optional answers default to N/A, so a missing or empty field still stores a value.
        string LX = "N/A";
        string Fh = "N/A";
        string XF = "N/A";
        string DD = "N/A";
        string TH = "N/A";

        string YX_sellcontent = "";
        string YX_pjtype = "";

        int YX_orderid = 0;
        int YX_proid = 0;
        int YX_userid = 0;


        if (Request["yx_orderid"] != "" && Request["yx_orderid"] != null)
        {
            // insert has no try, so a non-numeric order id throws out of the page.
            YX_orderid = Convert.ToInt32(Request["yx_orderid"]);
        }
        if (Request["yx_lxfs"] != "" && Request["yx_lxfs"] != null)
        {
            LX = (Request["yx_lxfs"]).ToString();
        }
        if (Request["yx_fhsj"] != "" && Request["yx_fhsj"] != null)
        {
            Fh = (Request["yx_fhsj"]).ToString();
        }
        if (Request["yx_xfcd"] != "" && Request["yx_xfcd"] != null)
        {
            XF = (Request["yx_xfcd"]).ToString();
        }
        if (Request["yx_ddzt"] != "" && Request["yx_ddzt"] != null)
        {
            DD = (Request["yx_ddzt"]).ToString();
        }
        if (Request["yx_thfw"] != "" && Request["yx_thfw"] != null)
        {
            TH = (Request["yx_thfw"]).ToString();
        }
        if (Request["YX_sellcontent"] != "" && Request["YX_sellcontent"] != null)
        {
            YX_sellcontent = (Request["YX_sellcontent"]).ToString();
        }
        if (Request["YX_pjtype"] != "" && Request["YX_pjtype"] != null)
        {
            YX_pjtype = (Request["YX_pjtype"]).ToString();
        }
        // The posted product and user ids are overwritten from the order when it is found, and the
        // method returns when it is not, so they never reach the insert.
        if (Request["YX_proid"] != "" && Request["YX_proid"] != null)
        {
            YX_proid = Convert.ToInt32(Request["YX_proid"]);
        }
        if (Request["yx_userid"] != "" && Request["yx_userid"] != null)
        {
            YX_userid = Convert.ToInt32(Request["yx_userid"]);
        }


        Exc_sql.Open();
        // The save goes ahead only for an order of status 5 where the member is yx_reuserid and
        // yx_ispj is not yet 1. A second submit after success finds no row.
        SqlCommand chk = new SqlCommand("select yx_userid,yx_proid from yx_orderform where yx_id=@yx_id and yx_reuserid=@yx_reuserid and yx_orderstart=5 and yx_ispj<>1", Exc_sql.con);
        chk.Parameters.Add(new SqlParameter("@yx_id", SqlDbType.Int));
        chk.Parameters["@yx_id"].Value = YX_orderid;
        chk.Parameters.Add(new SqlParameter("@yx_reuserid", SqlDbType.Int));
        chk.Parameters["@yx_reuserid"].Value = top_vip1.user_id;
        bool found = false;
        // The using block closes the reader before the insert command runs on the same connection.
        using (SqlDataReader odr = chk.ExecuteReader())
        {
            if (odr.Read())
            {
                found = true;
                YX_userid = Convert.ToInt32(odr["yx_userid"]);
                YX_proid = Convert.ToInt32(odr["yx_proid"]);
            }
        }
        // Nothing is written when the order fails the check.
        if (!found)
        {
            Exc_sql.Close();
            DrabeTra_fc.Show_Msg("参数错误");
            return;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("insert into yx_sell(YX_userid,YX_proid,YX_selluserid,YX_sellcontent,YX_selltype,YX_pjtype,yx_lxfs,yx_fhsj,yx_xfcd,yx_ddzt,yx_thfw) values(@YX_userid,@YX_proid,@YX_selluserid,@YX_sellcontent,@YX_selltype,@YX_pjtype,@yx_lxfs,@yx_fhsj,@yx_xfcd,@yx_ddzt,@yx_thfw)");
        SqlCommand cmd = new SqlCommand(sb.ToString(), Exc_sql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_userid", SqlDbType.Int));
        // The member is stored as the rater in YX_userid, and the counterpart from the order as
        // YX_selluserid.
        cmd.Parameters["@YX_userid"].Value = top_vip1.user_id;

        cmd.Parameters.Add(new SqlParameter("@YX_proid", SqlDbType.Int));
        cmd.Parameters["@YX_proid"].Value = YX_proid;

        cmd.Parameters.Add(new SqlParameter("@YX_selluserid", SqlDbType.Int));
        cmd.Parameters["@YX_selluserid"].Value = YX_userid;


        // With an explicit size, SqlParameter sends at most 200 characters of longer input.
        cmd.Parameters.Add(new SqlParameter("@YX_sellcontent", SqlDbType.VarChar, 200));
        cmd.Parameters["@YX_sellcontent"].Value = YX_sellcontent;

        cmd.Parameters.Add(new SqlParameter("@YX_selltype", SqlDbType.Int));
        // insert2 writes 1 here, so this column tells which side of the order left the rating.
        cmd.Parameters["@YX_selltype"].Value = 2;

        cmd.Parameters.Add(new SqlParameter("@YX_pjtype", SqlDbType.VarChar, 50));
        cmd.Parameters["@YX_pjtype"].Value = YX_pjtype;

        cmd.Parameters.Add(new SqlParameter("@yx_lxfs", SqlDbType.VarChar, 200));
        cmd.Parameters["@yx_lxfs"].Value = LX;

        cmd.Parameters.Add(new SqlParameter("@yx_fhsj", SqlDbType.VarChar, 200));
        cmd.Parameters["@yx_fhsj"].Value = Fh;

        cmd.Parameters.Add(new SqlParameter("@yx_xfcd", SqlDbType.VarChar, 200));
        cmd.Parameters["@yx_xfcd"].Value = XF;

        cmd.Parameters.Add(new SqlParameter("@yx_ddzt", SqlDbType.VarChar, 200));
        cmd.Parameters["@yx_ddzt"].Value = DD;

        cmd.Parameters.Add(new SqlParameter("@yx_thfw", SqlDbType.VarChar, 200));
        cmd.Parameters["@yx_thfw"].Value = TH;
        // The insert, the flag update and the credit update run as separate statements, so a
        // failure after the insert leaves the order without its flag set.
        cmd.ExecuteNonQuery();
        cmd.Parameters.Clear();

        // Setting yx_ispj to 1 drops the order from manage_band's list and makes the check above
        // refuse it next time.
        string saveString = "update yx_orderform set yx_ispj=1 where yx_id=" + YX_orderid + "";
        Exc_sql.YX_ExecSql(saveString);
        int mon = 0;
        // 好评 adds 1 and 差评 subtracts 1; any other type, an empty one included, runs the update
        // with +0.
        if (YX_pjtype == "好评")
        {
            mon = 1;
        }
        else if (YX_pjtype == "差评")
        {
            mon = -1;
        }
        // The credit moved is the counterpart's yx_credit, taken from the order's yx_userid.
        saveString = "update yx_userinfo set yx_credit=yx_credit+" + mon + " where yx_userid=" + YX_userid + "";
        Exc_sql.YX_ExecSql(saveString);


        Exc_sql.Close();
        Exc_sql.Dispose();
        DrabeTra_fc.Show_Msg("评价成功!", "yx_cerditedit.aspx");


    }

    /// <summary>
    /// Same save for the yx_userid side. Only the yx_lxfs and yx_fhsj answers are taken,
    /// YX_selltype is 1, yx_ispj2 is set, and the counterpart's YX_bcredit moves.
    /// </summary>
    protected void insert2()
    {
        string LX = "N/A";
        string Fh = "N/A";
        string YX_sellcontent = "";
        string YX_pjtype = "";

        int YX_orderid = 0;
        int YX_proid = 0;
        int YX_userid = 0;


        if (Request["yx_orderid"] != "" && Request["yx_orderid"] != null)
        {
            YX_orderid = Convert.ToInt32(Request["yx_orderid"]);
        }
        if (Request["yx_lxfs"] != "" && Request["yx_lxfs"] != null)
        {
            LX = (Request["yx_lxfs"]).ToString();
        }
        if (Request["yx_fhsj"] != "" && Request["yx_fhsj"] != null)
        {
            Fh = (Request["yx_fhsj"]).ToString();
        }
       
        if (Request["YX_sellcontent"] != "" && Request["YX_sellcontent"] != null)
        {
            YX_sellcontent = (Request["YX_sellcontent"]).ToString();
        }
        if (Request["YX_pjtype"] != "" && Request["YX_pjtype"] != null)
        {
            YX_pjtype = (Request["YX_pjtype"]).ToString();
        }
        if (Request["YX_proid"] != "" && Request["YX_proid"] != null)
        {
            YX_proid = Convert.ToInt32(Request["YX_proid"]);
        }
        if (Request["yx_userid"] != "" && Request["yx_userid"] != null)
        {
            YX_userid = Convert.ToInt32(Request["yx_userid"]);
        }


        Exc_sql.Open();
        // The member must be yx_userid here, and the counterpart credited is the order's
        // yx_reuserid.
        SqlCommand chk = new SqlCommand("select yx_reuserid,yx_proid from yx_orderform where yx_id=@yx_id and yx_userid=@yx_userid and yx_orderstart=5 and yx_ispj2<>1", Exc_sql.con);
        chk.Parameters.Add(new SqlParameter("@yx_id", SqlDbType.Int));
        chk.Parameters["@yx_id"].Value = YX_orderid;
        chk.Parameters.Add(new SqlParameter("@yx_userid", SqlDbType.Int));
        chk.Parameters["@yx_userid"].Value = top_vip1.user_id;
        bool found = false;
        using (SqlDataReader odr = chk.ExecuteReader())
        {
            if (odr.Read())
            {
                found = true;
                YX_userid = Convert.ToInt32(odr["yx_reuserid"]);
                YX_proid = Convert.ToInt32(odr["yx_proid"]);
            }
        }
        if (!found)
        {
            Exc_sql.Close();
            DrabeTra_fc.Show_Msg("参数错误");
            return;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The insert names only eight columns; yx_xfcd, yx_ddzt and yx_thfw are left to the table.
        sb.Append("insert into yx_sell(YX_userid,YX_proid,YX_selluserid,YX_sellcontent,YX_selltype,YX_pjtype,yx_lxfs,yx_fhsj) values(@YX_userid,@YX_proid,@YX_selluserid,@YX_sellcontent,@YX_selltype,@YX_pjtype,@yx_lxfs,@yx_fhsj)");
        SqlCommand cmd = new SqlCommand(sb.ToString(), Exc_sql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_userid", SqlDbType.Int));
        cmd.Parameters["@YX_userid"].Value = top_vip1.user_id;

        cmd.Parameters.Add(new SqlParameter("@YX_proid", SqlDbType.Int));
        cmd.Parameters["@YX_proid"].Value = YX_proid;

        cmd.Parameters.Add(new SqlParameter("@YX_selluserid", SqlDbType.Int));
        cmd.Parameters["@YX_selluserid"].Value = YX_userid;


        cmd.Parameters.Add(new SqlParameter("@YX_sellcontent", SqlDbType.VarChar, 200));
        cmd.Parameters["@YX_sellcontent"].Value = YX_sellcontent;

        cmd.Parameters.Add(new SqlParameter("@YX_selltype", SqlDbType.Int));
        cmd.Parameters["@YX_selltype"].Value = 1;

        cmd.Parameters.Add(new SqlParameter("@YX_pjtype", SqlDbType.VarChar, 50));
        cmd.Parameters["@YX_pjtype"].Value = YX_pjtype;

        cmd.Parameters.Add(new SqlParameter("@yx_lxfs", SqlDbType.VarChar, 200));
        cmd.Parameters["@yx_lxfs"].Value = LX;

        cmd.Parameters.Add(new SqlParameter("@yx_fhsj", SqlDbType.VarChar, 200));
        cmd.Parameters["@yx_fhsj"].Value = Fh;

     
        cmd.ExecuteNonQuery();
        cmd.Parameters.Clear();

        // Setting yx_ispj2 removes the order from manage_band2's list and from this check.
        string saveString = "update yx_orderform set yx_ispj2=1 where yx_id=" + YX_orderid + "";
        Exc_sql.YX_ExecSql(saveString);
        int mon = 0;
        if (YX_pjtype == "好评")
        {
            mon = 1;
        }
        else if (YX_pjtype == "差评")
        {
            mon = -1;
        }
        // The counterpart's YX_bcredit moves by the same +1, -1 or 0 rule as in insert.
        saveString = "update yx_userinfo set YX_bcredit=YX_bcredit+" + mon + " where yx_userid=" + YX_userid + "";
        Exc_sql.YX_ExecSql(saveString);


        Exc_sql.Close();
        Exc_sql.Dispose();
        DrabeTra_fc.Show_Msg("评价成功!", "yx_cerditedit.aspx");


    }
    /// <summary>
    /// Returns System_Title from a new SolsaLio_DB; the local variable hides the page's Exc_sql
    /// field.
    /// </summary>
    public string SetUrl()
    {
        DrabeTra.SolsaLio_DB Exc_sql = new DrabeTra.SolsaLio_DB();
        string returnurl = Exc_sql.System_Title();
        return returnurl;
    }
}
