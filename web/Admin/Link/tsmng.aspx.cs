/*
 * Serves an admin page over the yx_ts table in two modes picked by the type parameter: rows tied
 * to a product (yx_proid not 0, shown in dg2 inside Panel2) and rows with yx_proid 0 (shown in dg1
 * inside Panel1, with the name of the user in yx_tsuserid). Page_Load picks the mode, handles a
 * single delete from the query string and binds the grid. bind and the two search handlers run a
 * query and pass the DataSet to datalistbind, which pages it 20 rows at a time and builds the page
 * links. sic repeats that paging from the page drop-down, and Button2_Click runs a batch update or
 * delete chosen in DropDownList1.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.OleDb;

public partial class Admin_Link_tsmng : System.Web.UI.Page
{
    /// <summary>
    /// Shared connection helper for Page_Load, bind, tsuserid and the search handlers;
    /// Button2_Click makes its own instance instead.
    /// </summary>
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string sj, sc, sql;
        sj = Request.QueryString["YX_FS"];
        sc = Request.QueryString["YX_MID"];
        // Request[...] searches the query string, then the form and the other request collections;
        // when type is absent the ts mode is used, both here and in bind.
        string type = Request["type"];
        if (!IsPostBack)
        {
            if (type == "ts" || type == null)
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                bind(dg2);
            }
            else if (type == "jb")
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                bind(dg1);
            }
            // The delete runs only on a first request, after the grid is bound. The redirect drops
            // both YX_FS and type, so the page comes back in ts mode.
            if (sj == "Del")
            {
                Exc_sql.Open();
                // Convert.ToInt32 turns a missing YX_MID into 0, so a Del request without an id
                // stops here just like one for id 0. The connection is closed before returning.
                if (Convert.ToInt32(sc) == 0)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("标题不能删除");
                    Exc_sql.Close();
                    return;
                }
                // sc is converted to an int before it is joined into the SQL, so only a number
                // reaches the statement.
                sql = "delete from yx_ts where yx_id=" + Convert.ToInt32(sc);
                Exc_sql.YX_ExecSql(sql);
                Exc_sql.Close();
                Response.Redirect("tsmng.aspx");
            }
        }
    }

    /// <summary>
    /// Binds the given grid with every row of the current mode. The SQL is chosen from
    /// Request["type"] again, not from dg, so the caller must pass the matching grid (dg2 for ts,
    /// dg1 for jb). An exception's message is written to the response, and the connection is closed
    /// in finally either way.
    /// </summary>
    private void bind(DataGrid dg)
    {
        try
        {
            string sql = "";
            Exc_sql.Open();
            if (Request["type"] == "ts" || Request["type"] == null)
            {
                // The inner joins with yx_userinfo and yx_product drop any row whose user or
                // product has no match.
                sql = "select a.*,c.yx_user,yx_productname from yx_ts a,yx_userinfo c,yx_product d "
                    + "where a.yx_userid=c.yx_userid and a.yx_proid=d.yx_id and a.yx_proid<>0 ";
            }
            else if (Request["type"] == "jb")
            {
                // User reports are the rows with yx_proid 0.
                sql = "select a.*,c.yx_user as username,(select yx_user from yx_userinfo a1 "
                  + "where a1.yx_userid=a.yx_tsuserid) as reusername from yx_ts a,yx_userinfo c "
                + "where a.yx_userid=c.yx_userid and a.yx_proid=0";
            }
            DrabeTra.SolsaLio_DB db1 = new DrabeTra.SolsaLio_DB();
            // datalistbind reads only Tables[0] of what Db_ds returns.
            System.Data.DataSet ds1 = db1.Db_ds(sql, "yxts");
            dg.DataSource = datalistbind(ds1);
            dg.DataBind();
        }

        catch (Exception e)
        {
            Response.Write(e.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// Wraps the first table of dst in a PagedDataSource with 20 rows per page, sets the current
    /// page from iPage and fills the labels, the four navigation links and, on the first request
    /// only, the page drop-down. Example: 45 rows give PageCount 3; with iPage=2, CurrentPageIndex
    /// is 1, prev points to page 1 and next to page 3.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pdsrc = new PagedDataSource();
        try
        {
            pdsrc.DataSource = dst.Tables[0].DefaultView;
        }
        catch { }
       
        pdsrc.AllowPaging = true;
        pdsrc.PageSize = 20;
        int curpage;
        // iPage arrives from the navigation links as a 1-based page number; without it the first
        // page is shown.
        if (Request["iPage"] != null)
        {
            curpage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            curpage = 1;
        }
        pdsrc.CurrentPageIndex = curpage - 1;

        // PageCount and DataSourceCount are read only after DataSource and PageSize are set, since
        // both are computed from them.
        Label1.Text = ("当前页：第" + curpage.ToString() + "/" + pdsrc.PageCount + "页");
        Label2.Text = ("共有" + pdsrc.DataSourceCount + "条记录　" + pdsrc.PageSize + "/页");
        if (!pdsrc.IsFirstPage)
        {
            // Every link carries type forward, so the mode is kept while moving between pages.
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=" + (Convert.ToInt32(curpage) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=1";
        if (!pdsrc.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&ipage=" + (Convert.ToInt32(curpage) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=" + pdsrc.PageCount;
        // The drop-down is filled only on the first request; on postbacks the items already in it
        // are kept, so adding them again would list each page twice.
        if (!IsPostBack)
        {
            for (int i = 1; i < pdsrc.PageCount + 1; i++)
            {

                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));



            }
        }
        return pdsrc;
    }
    /// <summary>
    /// Repeats the mode query and the paging of bind and datalistbind, but takes the page number
    /// from the iPage drop-down's selected value instead of the query string. It then binds
    /// whichever panel is visible.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string sql = "";
        if (Request["type"] == "ts" || Request["type"] == null)
        {
            sql = "select a.*,c.yx_user,yx_productname from yx_ts a,yx_userinfo c,yx_product d "
                + "where a.yx_userid=c.yx_userid and a.yx_proid=d.yx_id and a.yx_proid<>0 ";
        }
        else if (Request["type"] == "jb")
        {
            sql = "select a.*,c.yx_user as username,(select yx_user from yx_userinfo a1 "
              + "where a1.yx_userid=a.yx_tsuserid) as reusername from yx_ts a,yx_userinfo c "
            + "where a.yx_userid=c.yx_userid and a.yx_proid=0";
        }

        DrabeTra.SolsaLio_DB db1 = new DrabeTra.SolsaLio_DB();
        System.Data.DataSet ds1 = db1.Db_ds(sql, "yxts");

        PagedDataSource pdsrc = new PagedDataSource();
        pdsrc.DataSource = ds1.Tables[0].DefaultView;
        pdsrc.AllowPaging = true;
        pdsrc.PageSize = 20;
        int curpage;
        if (iPage.SelectedValue != null)
        {
            curpage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            curpage = 1;
        }
        pdsrc.CurrentPageIndex = curpage - 1;
        Label1.Text = ("当前页：第" + curpage.ToString() + "/" + pdsrc.PageCount + "页");
        Label2.Text = ("共有" + pdsrc.DataSourceCount + "条记录　" + pdsrc.PageSize + "/页");
        if (!pdsrc.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=" + (Convert.ToInt32(curpage) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=1";
        if (!pdsrc.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&ipage=" + (Convert.ToInt32(curpage) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=" + pdsrc.PageCount;
        if (!IsPostBack)
        {
            for (int i = 1; i < pdsrc.PageCount + 1; i++)
            {

                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));



            }
        }
        // Panel1 is tested before Panel2; when neither is visible, nothing is bound.
        if (Panel1.Visible)
        {
            dg1.DataSource = pdsrc;
            dg1.DataBind();
        }
        else if (Panel2.Visible)
        {
            dg2.DataSource = pdsrc;
            dg2.DataBind();
        }
    }
    /// <summary>
    /// Adds row attributes to data rows only, since ItemIndex is -1 for the header, footer and
    /// other non-data items. The attribute names carry script text, so the rendered tag reads
    /// onMouseOver=this.style.backgroundColor="#EDEBEF", which sets a hover colour, and onMouseOut
    /// sets another colour.
    /// </summary>
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    /// <summary>
    /// Maps a yx_tszt value to display text: 0 gives the plain in-progress text, and any other
    /// value gives the red processed text as HTML markup.
    /// </summary>
    public string procstat(int tszt)
    {
        string tstatus = "";
        if (tszt == 0)
        {
            tstatus = "处理中...";
        }
        else
        {
            tstatus = "<font color='red'>已处理</font>";
        }
        return tstatus;
    }

    /// <summary>
    /// Applies one batch action from DropDownList1. When any YX_CH checkbox was posted, value 0
    /// marks the checked rows processed with result 成功, 4 marks them with 失败, and 1 deletes them.
    /// With none checked, 2 deletes every row and 3 marks every row processed with 成功. Each marking
    /// sets yx_tszt to 1, which procstat shows as processed.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        // This local instance hides the field, so the one opened and closed here is not the one
        // bind uses.
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        Exc_sql.Open();
        // Checkboxes sharing the name YX_CH post their values as one comma-separated string, for
        // example "3,7"; the value is null when none is checked.
        string strCh = Request.Form["YX_CH"];
        string strSql = "";
        string selectv = DropDownList1.SelectedValue;


        if (strCh != null)
        {
            if (selectv == "0")
            {
                strSql = "update yx_ts set yx_tszt=1,yx_tsjg='成功' where yx_id in (" + ToIdList(strCh) + ")";
            }
            if (selectv == "4")
            {
                strSql = "update yx_ts set yx_tszt=1,yx_tsjg='失败' where yx_id in(" + ToIdList(strCh) + ")";
            }

            if (selectv == "1")
            { strSql = "delete from yx_ts where yx_id in(" + ToIdList(strCh) + ")"; }
        }
        else
        {

            // With nothing checked, only the whole-table actions 2 and 3 apply; 0, 1 and 4 leave
            // strSql empty.
            if (selectv == "2")
            { strSql = "delete from yx_ts "; }

            if (selectv == "3")
            { strSql = "update yx_ts set yx_tszt=1,yx_tsjg='成功'"; }


        }

        // A value that matches no branch leaves strSql empty, and nothing is executed.
        if (strSql != "")
            Exc_sql.YX_ExecSql(strSql);

        Exc_sql.Close();
        // The redirect keeps type, so the same list comes back.
        Response.Redirect("tsmng.aspx?type=" + Request["type"]);
    }

    /// <summary>
    /// Keeps only the comma-separated parts that parse as int and rejoins them without spaces: "
    /// 3,x, 12" gives "3,12". Null input, or input with no valid part, gives an empty string.
    /// </summary>
    private static string ToIdList(string ids)
    {
        string list = "";
        if (ids == null)
            return list;
        foreach (string part in ids.Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
                list += (list == "" ? "" : ",") + id;
        }
        return list;
    }

    /// <summary>
    /// Doubles each single quote so the text can sit inside a quoted SQL literal: it's becomes
    /// it''s. Null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }


    /// <summary>
    /// Searches the rows with yx_proid 0 and binds them into dg1. sclass selects the condition
    /// appended to the base query: 1 exact id, 2 user name, 3 the user in yx_tsuserid, 4 content
    /// text, 5 and 6 status, 7 and 8 result. The filter is added only when sj holds text, so even
    /// the status and result choices need something typed; an empty box lists every row.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        string typestr = "";

        if (sj.Text != "")
        {

            switch (sclass.Value)
            {
                case "1":
                    int id;
                    // Text that does not parse leaves id at 0, so the search looks for yx_id 0.
                    int.TryParse(sj.Text, out id);
                    typestr = typestr + " and a.yx_id=" + id;
                    break;
                case "2":
                    typestr = typestr + " and yx_user like '%" + SqlText(sj.Text) + "%'";
                    break;
                case "3":
                    // tsuserid turns the name into a list of matching user ids, or NULL when none
                    // match; IN (NULL) then matches no row.
                    typestr = typestr + " and yx_tsuserid in (" + tsuserid(sj.Text) + ")";
                    break;
                case "4":
                    typestr = typestr + " and yx_tscontent like '%" + SqlText(sj.Text) + "%'";
                    break;
                case "5":
                    typestr = typestr + " and  yx_tszt <>0";
                    break;
                case "6":
                    typestr = typestr + " and yx_tszt=0";
                    break;
                case "7":
                    typestr = typestr + " and yx_tsjg='成功'";
                    break;
                case "8":
                    typestr = typestr + " and yx_tsjg='失败'";
                    break;
            }
        }
        try
        {
            string sql = "";
            Exc_sql.Open();
            sql = "select a.*,c.yx_user as username,(select yx_user from yx_userinfo a1 "
                + "where a1.yx_userid=a.yx_tsuserid) as reusername from yx_ts a,yx_userinfo c "
            + "where a.yx_userid=c.yx_userid and a.yx_proid=0" + typestr;

            DrabeTra.SolsaLio_DB db1 = new DrabeTra.SolsaLio_DB();
            System.Data.DataSet ds1 = db1.Db_ds(sql, "yxjb");
            // datalistbind still takes the page from iPage in the current request, falling back to
            // page 1.
            dg1.DataSource = datalistbind(ds1);
            dg1.DataBind();
        }
        catch (Exception f)
        {
            Response.Write(f.Message);
        }
        finally
        {
            Exc_sql.Close();
        }

    }

    /// <summary>
    /// Collects the yx_userid of every user whose name contains var and joins them with commas, so
    /// ids 5 and 9 give "5,9". With no match it returns the text NULL, which keeps the caller's IN
    /// clause valid.
    /// </summary>
    protected string tsuserid(string var)
    {
        string str = "";
        string sql = "select yx_userid from yx_userinfo where yx_user like '%" + SqlText(var) + "%'";
        SqlDataReader sqlr = Exc_sql.Re_dr(sql);
        while (sqlr.Read())
        {
            str += sqlr[0].ToString() + ",";
        }

        if (str.Length == 0)
            return "NULL";
        // Drops the comma after the last id.
        return str.Substring(0, str.Length - 1);
    }
    /// <summary>
    /// Same search as Button4_Click, but for the product rows, bound into dg2. Choice 3 matches the
    /// product name instead of the reported user.
    /// </summary>
    protected void Button5_Click(object sender, EventArgs e)
    {
        string typestr = "";

        if (sj1.Text != "")
        {

            switch (sclass1.Value)
            {
                case "1":
                    int id;
                    int.TryParse(sj1.Text, out id);
                    typestr = typestr + " and a.yx_id=" + id;
                    break;
                case "2":
                    typestr = typestr + " and yx_user like '%" + SqlText(sj1.Text) + "%'";
                    break;
                case "3":
                    typestr = typestr + " and yx_productname like '%" + SqlText(sj1.Text) + "%'";
                    break;
                case "4":
                    typestr = typestr + " and yx_tscontent like '%" + SqlText(sj1.Text) + "%'";
                    break;
                case "5":
                    typestr = typestr + " and  yx_tszt <>0";
                    break;
                case "6":
                    typestr = typestr + " and yx_tszt=0";
                    break;
                case "7":
                    typestr = typestr + " and yx_tsjg='成功'";
                    break;
                case "8":
                    typestr = typestr + " and yx_tsjg='失败'";
                    break;
            }
        }
        try
        {
            string sql = "";
            Exc_sql.Open();
            sql = "select a.*,c.yx_user,yx_productname from yx_ts a,yx_userinfo c,yx_product d "
                + "where a.yx_userid=c.yx_userid and a.yx_proid=d.yx_id and a.yx_proid<>0 " + typestr;

            DrabeTra.SolsaLio_DB db1 = new DrabeTra.SolsaLio_DB();
            System.Data.DataSet ds1 = db1.Db_ds(sql, "yxts");
            dg2.DataSource = datalistbind(ds1);
            dg2.DataBind();

        }

        catch (Exception f)
        {
            Response.Write(f.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
}
