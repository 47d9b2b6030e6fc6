/*
 * An admin page for the YX_Inves table that lists its rows in a paged grid, edits names in a form
 * and deletes rows by id. The YX_FS query value picks the mode on first load: "Add" shows the
 * empty form, "Mod" loads one name and keeps its id in HiddenField1, and "Del" deletes a row and
 * redirects. Button1_Click then inserts when HiddenField1 is empty and updates otherwise. bind and
 * sic build the same paging links and labels, taking the page number from the query string or from
 * the iPage drop-down.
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

public partial class Admin_Link_Inves : System.Web.UI.Page
{
    /// <summary>
    /// One helper per request, shared by Page_Load, bind, toupiaoshu and Button1_Click; each path
    /// that opens it closes it itself.
    /// </summary>
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string YX_FS = Request.QueryString["YX_FS"];
        string YX_MID = Request.QueryString["YX_MID"];
        if (!IsPostBack)
        {
            Panel1.Visible = true;
            Panel2.Visible = false;
            // The grid is bound before the mode check, so the list data is loaded even when the
            // form panel replaces it.
            bind();

            if (YX_FS == "Add")
            {
                Panel2.Visible = true;
                Panel1.Visible = false;
            }

            else if (YX_FS == "Mod")
            {
                // Request["yx_mid"] searches the combined request collections without regard to
                // case, so it finds the same YX_MID query value read above.
                string sql = "select YX_InvesName from YX_Inves where yx_id=" + Convert.ToInt32(Request["yx_mid"].ToString()) + "";
                string prdt = Exc_sql.YX_GetObj(sql).ToString();
                HiddenField1.Value = Request["yx_mid"].ToString();
                YX_fcname.Text = prdt;
                Panel2.Visible = true;
                Panel1.Visible = false;
            }
            else if (YX_FS == "Del")
            {
                Exc_sql.Open();
                // Convert.ToInt32 turns a null string into 0, so a missing YX_MID also lands here
                // and nothing is deleted; the connection is closed before the early return.
                if (Convert.ToInt32(YX_MID) == 0)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("标题不能删除");
                    Exc_sql.Close();
                    return;
                }
                string sqlse = "delete from YX_Inves where YX_ID=" + Convert.ToInt32(YX_MID) + "";
                Exc_sql.YX_ExecSql(sqlse);
                Exc_sql.Close();
                // Redirecting to the bare page drops YX_FS, so a reload lists rows instead of
                // repeating the delete.
                Response.Redirect("Inves.aspx");
            }
        }
    }

    /// <summary>
    /// Loads every row through a separate SolsaLio_DB object and binds one page of them; any error
    /// text is written into the response, and finally always closes Exc_sql.
    /// </summary>
    private void bind()
    {
        try
        {
            Exc_sql.Open();
            string sql = "select * from YX_Inves";
            DrabeTra.SolsaLio_DB Db = new DrabeTra.SolsaLio_DB();
            DataSet ds = Db.Db_ds(sql, "YX_Prodect");
            dg1.DataSource = datalistbind(ds);
            dg1.DataBind();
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

    //**百分比运算
    public string toupiaoshu(string shu)
    {
        // Sums yx_oknum over all rows and returns shu as a share of that total, e.g. shu "5" with
        // a sum of 20 gives "25%"; the value is not rounded, so 1 of 3 gives "33.3333333333333%".
        string sql = "select * from YX_Inves";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        int sum = 0;
        while (dr.Read())
        {
            sum += Convert.ToInt32(dr["yx_oknum"]);
        }
        dr.Close();
        double result;
        result = (Convert.ToDouble(shu) / sum) * 100;
        return "" + result + "%";
    }

    //*****************
    //*数据集处理函数
    //*****************
    private PagedDataSource datalistbind(DataSet dst)
    {
        //***数据集翻页函数*****
        PagedDataSource page = new PagedDataSource();

        page.DataSource = dst.Tables[0].DefaultView;
        page.AllowPaging = true;     //打开分页
        page.PageSize = 20;          //每页显示记录数
        int real_iPage;
        if (Request["iPage"] != null)
        {
            real_iPage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            real_iPage = 1;
        }
        // The query page number is one-based and the index zero-based: iPage=3 gives index 2,
        // which is rows 41 to 60 at 20 rows per page, and 45 rows give a PageCount of 3.
        page.CurrentPageIndex = real_iPage - 1;
        Label1.Text = "当前页：第" + real_iPage.ToString() + "/" + page.PageCount + "页";
        Label2.Text = "共有" + page.DataSourceCount + "条记录　" + page.PageSize + "/页";
        // prev and next are only set away from the first or last page, so at an edge they keep the
        // URL they already had.
        if (!page.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(real_iPage) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!page.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(real_iPage) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + page.PageCount;

        // The drop-down is filled only on the first load; on postbacks its items come back from
        // view state, so they are not added twice.
        if (!IsPostBack)
        {
            for (int i = 1; i < page.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return page;
    }

    /// <summary>
    /// Repeats datalistbind, but takes the page number from the iPage drop-down and reloads the
    /// whole table into a new DataSet on each call.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string sql = "select * from YX_Inves";
        DrabeTra.SolsaLio_DB Db = new DrabeTra.SolsaLio_DB();
        DataSet dst = Db.Db_ds(sql, "loginfo");

        PagedDataSource page = new PagedDataSource();
        page.DataSource = dst.Tables[0].DefaultView;
        page.AllowPaging = true;     //打开分页
        page.PageSize = 20;          //每页显示记录数
        int real_iPage;
        if (iPage.SelectedValue != null)
        {
            real_iPage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            real_iPage = 1;
        }
        page.CurrentPageIndex = real_iPage - 1;
        Label1.Text = "当前页：第" + real_iPage.ToString() + "/" + page.PageCount + "页";
        Label2.Text = "共有" + page.DataSourceCount + "条记录　" + page.PageSize + "/页";
        if (!page.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(real_iPage) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!page.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(real_iPage) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + page.PageCount;

        // When this runs during a postback, IsPostBack is true, so the existing drop-down items
        // are kept.
        if (!IsPostBack)
        {
            for (int i = 1; i < page.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = page;
        dg1.DataBind();
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer items have ItemIndex -1, so only data rows get the colours and cursor.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");//**只不过这个会影响操作链接**
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        // An empty HiddenField1 means the form was not opened in Mod mode, so a new row is
        // inserted; otherwise the row with that id is renamed.
        if (HiddenField1.Value == "")
        {
            string sql = "insert into YX_Inves (YX_InvesName) values (@YX_InvesName)";
            SqlCommand myCommand = new SqlCommand(sql, Exc_sql.con);
            myCommand.Parameters.Add(new SqlParameter("@YX_InvesName", SqlDbType.VarChar, 50));
            myCommand.Parameters["@YX_InvesName"].Value = YX_fcname.Text;
            myCommand.ExecuteNonQuery();
            Exc_sql.Close();
        }
        else
        {
            string sql = "update  YX_Inves set  YX_InvesName=@YX_InvesName where yx_id=@YX_ID";
            SqlCommand myCommand1 = new SqlCommand(sql, Exc_sql.con);
            myCommand1.Parameters.Add(new SqlParameter("@YX_InvesName", SqlDbType.VarChar, 50));
            myCommand1.Parameters["@YX_InvesName"].Value = YX_fcname.Text;
            myCommand1.Parameters.Add(new SqlParameter("@YX_ID", SqlDbType.Int));
            myCommand1.Parameters["@YX_ID"].Value = Convert.ToInt32(HiddenField1.Value);
            myCommand1.ExecuteNonQuery();
            Exc_sql.Close();
        }
        // Both branches close the connection before this message is shown.
        DrabeTra.DrabeTra_fc.Show_Msg("操作成功！", "Inves.aspx");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
    }
}
