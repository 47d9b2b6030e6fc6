/*
 * Shows the signed-in member the finished auction entries in YX_jppro that carry their id in
 * YX_reuserid, paged into dg1 through WebPager1. manage_band builds the filter and binds the grid
 * on first load and again on each page change. The public helpers return display strings: days
 * left, an auction label, the member's standing against the top bid, and a row count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Standny.WebControls;

public partial class VipUser_buyover_commodity : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            manage_band();
        }
    }
    private void manage_band()
    {

        try
        {
            string ste = "", sortString = "YX_jppro", stP_Fields = ""; ;
            int ii=1;

            // Rows must have yx_ok=1 and yx_paimaizt=1, and an end date already past by the
            // database clock.
            string Tj = " yx_ok=1 and yx_paimaizt=1 and yx_enddate<getdate() and YX_reuserid=" + top_vip1.user_id;

            ste = "YX_id";
            ii = 1;
            Pager.Paging(dg1, WebPager1, sortString, ste, ii, ste, Tj, this.WebPager1.PageSize, this.WebPager1.CurrentPageIndex, stP_Fields);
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

    /// <summary>
    /// Returns the whole days from now until sj1 plus sj2 days. TimeSpan.Days truncates toward
    /// zero, so a target 4 days 20 hours ahead gives 4 and one 10 hours past gives 0.
    /// </summary>
    public string sj(object sj1, int sj2)
    {
        DateTime dtend = Convert.ToDateTime(sj1);
        DateTime dtt = dtend.AddDays(sj2);
        DateTime dtnow = DateTime.Now;

        return dtt.Subtract(dtnow).Days.ToString();
    }
    public string gmfs(int gm)
    {
        if (gm == 1)
        {
            return "&nbsp;&nbsp;&nbsp;<font color=#ff6600>拍卖</font>";
        }
        else
        {
            return "";
        }
    }
    public string YX_OrderStart(int yx_id,double yx_price,int zt)
    {
        string S2 = "select top 1 yx_reusercj from YX_jppro where yx_proid=" + yx_id + "  order by yx_reusercj desc ";//获取商品最高价格
        double Js = Convert.ToDouble(Exc_sql.YX_GetObj(S2));
        string TS="";
        if (zt == 0)
        {
            TS = Js.ToString();
        }
        else
        {
            // A top bid of 120 against yx_price 100 gives the out label; a tie counts as leading.
            if (Js > yx_price)
                TS = "出局";
            else
                TS = "领先";
        }
        return TS;
    }
    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        this.WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }

    public int tj()
    {
        string gg = "select count(yx_id) from yx_jppro where YX_paimaizt=1 and yx_reuserid=" + top_vip1.user_id; 
       
       
        int count = Exc_sql.YX_Execint(gg);
        return count;
    }

    public string SetUrl()
    {
        DrabeTra.SolsaLio_DB Exc_sql = new DrabeTra.SolsaLio_DB();
        string returnurl = Exc_sql.System_Title();
        return returnurl;
    }
}
