/*
 * Lists the logged-in member's YX_Collection rows in two paged grids split by YX_Typeclass: 0 in
 * dg1 with WebPager1, and 1 in dg2 with WebPager2. The iDepotType query value picks which grid is
 * shown. Entries are deleted either one at a time with action=del, or in bulk from the
 * comma-separated YX_CH list when del=del. Every delete and listing matches YX_colluser against
 * top_vip1._username. Both grids go through Pager.Paging with an optional sTitle filter, and
 * skin() emits script that highlights the tab matching iDepotType.
 */
using System;
using DrabeTra;
using Standny.WebControls;

public partial class VipUser_my_collect_list : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        // t stays 0 unless iDepotType is given, so any value but 2 shows the first grid.
        int t = 0;
        string action = Request["action"];
        int yx_id = 0;
        if (Request["yx_id"] != null && Request["yx_id"] != "")
        {
            // Request lookups ignore key case, so "yx_Id" reads the same value that "yx_id"
            // tested; a non-numeric value throws here.
            yx_id = Convert.ToInt32(Request["yx_Id"]);
        }
        if (Request["iDepotType"] != null && Request["iDepotType"] != "")
        {
            t = System.Convert.ToInt32(Request["iDepotType"]);
        }
        if (action == "del")
        {
            string sql = "delete from YX_Collection where yx_id=" + yx_id + " and YX_colluser='" + top_vip1._username + "' ";
            Exc_sql.YX_ExecSql(sql);
            // The message target keeps iDepotType so the same tab is shown again.
            DrabeTra_fc.Show_Msg("删除成功", "my_collect_list.aspx?iDepotType=" + t);
        }
        else
        {
            if (t == 2)
            {
                p2.Visible = true;
                this.manage_bandshop();
            }
            else
            {
                p1.Visible = true;
                this.manage_band();

            }
        }

        string del="";
        if (Request["del"] != null)
        {
            del = Request["del"].ToString();
        }
        // The bulk delete runs after the normal listing, then rebinds both grids so removed rows
        // disappear from whichever one is visible.
        if (del == "del")
        {
            string dels = Request["YX_CH"];
                int yx_userid = top_vip1.user_id;
                // Each piece is converted with Convert.ToInt32, so an empty or non-numeric piece
                // such as the middle of "3,,5" throws and the remaining ids are not deleted; a
                // missing YX_CH makes Split throw.
                string[] arrID = dels.Split(',');
                for (int i = 0; i < arrID.Length; i++)
                {
                    string sql = "delete from YX_Collection where yx_id=" + System.Convert.ToInt32(arrID[i]) + " and YX_colluser='" + top_vip1._username + "' ";
                    Exc_sql.Executesql(sql);
                }
            this.manage_band();
            this.manage_bandshop();
        }
    }


    //===============================
    //分页显示
    //===============================

    private void manage_band()
    {

        // Errors are written into the response rather than rethrown, and finally closes Exc_sql
        // whether or not Paging succeeded.
        try
        {
            string sTitle = "";
            if (Request.QueryString["sTitle"] != null && Request.QueryString["sTitle"] != "")
            {
                // The query string is already decoded once by ASP.NET; UrlDecode decodes it a
                // second time.
                sTitle = Server.UrlDecode(Request["sTitle"].ToString());
            }

            string OrderString = "";
            string sTableName = "YX_Collection";
            string sPrimaryKeyName = "*";
            int iSortType = 1;
            string sSqlWhere = "";

            // YX_Typeclass 0 selects the rows for the first grid.
            sSqlWhere = "YX_colluser='" + top_vip1._username + "' and  YX_Typeclass=0";

            if (sTitle != "")
            {
                // Quotes are doubled, so a title of O'Neil becomes O''Neil inside the LIKE
                // pattern.
                sSqlWhere += " and YX_Collname like '%" + sTitle.Replace("'", "''") + "%'";
            }

            OrderString = "YX_CollTime";
            iSortType = 1;

            // The call passes the table, YX_CollTime as the order column twice, sort type 1, the
            // filter, the pager's size and current index, and "*" as the key name.
            Pager.Paging(dg1, WebPager1, sTableName, OrderString, iSortType, OrderString, sSqlWhere, WebPager1.PageSize, WebPager1.CurrentPageIndex, sPrimaryKeyName);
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

    private void manage_bandshop()
    {

        try
        {
            string sTitle = "";
            if (Request.QueryString["sTitle"] != null && Request.QueryString["sTitle"] != "")
            {
                DrabeTra_fc.check_str1(Request.QueryString["sTitle"]);
                sTitle = Server.UrlDecode(Request.QueryString["sTitle"].ToString());
            }

            string OrderString = "";
            string sTableName = "YX_Collection";
            string sPrimaryKeyName = "*";
            int iSortType = 1;
            string sSqlWhere = "";

            // YX_Typeclass 1 selects the rows for the second grid.
            sSqlWhere = "YX_colluser='" + top_vip1._username + "' and  YX_Typeclass=1";

            if (sTitle != "")
            {
                sSqlWhere += " and YX_Collname like '%" + sTitle.Replace("'", "''") + "%'";
            }

            OrderString = "YX_CollTime";
            iSortType = 1;

            Pager.Paging(dg2, WebPager2, sTableName, OrderString, iSortType, OrderString, sSqlWhere, WebPager2.PageSize, WebPager2.CurrentPageIndex, sPrimaryKeyName);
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
    public string skin()
    {
        // t defaults to 1 here, so with no iDepotType the script marks top1 and LinkButton3 as
        // current, which matches the first grid that Page_Load shows. Values other than 1 and 2
        // return an empty string.
        int t = 1;
        string stext = "";
        if (Request["iDepotType"] != null && Request["iDepotType"] != "")
        {
            t = System.Convert.ToInt32(Request["iDepotType"]);
        }
        if (t == 1)
        {
            stext = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('LinkButton3').className='toptitlehover';document.getElementById('LinkButton4').className='toptitle';</script>";
        }
        else if (t == 2)
        {
            stext = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuHere';document.getElementById('LinkButton3').className='toptitle';document.getElementById('LinkButton4').className='toptitlehover';</script>";
        }
        return stext;
    }
    //==============
    // 换页Page_Index
    //==============

    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        // The new index is stored before rebinding so that Paging fetches the requested page.
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        this.manage_band();
    }
    protected void WebPager2_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        WebPager2.CurrentPageIndex = e.NewPageIndex;
        this.manage_bandshop();
    }


    public string GetUserId(int id)
    {
        // The subquery maps a shop id to its YX_ShopUserID, and the outer query returns that
        // user's YX_User name; id is an int, so only digits enter the SQL.
        string username = Exc_sql.YX_GetObj("select YX_User from YX_Userinfo where YX_UserID=(select YX_ShopUserID from YX_shop where YX_ShopId=" + id + ")").ToString();
        return username;
    }

    public string SetUrl()
    {
        // The result is whatever SolsaLio_DB.System_Title returns.
        SolsaLio_DB sys = new SolsaLio_DB();
        string url = sys.System_Title();
        return url;
    }
}
