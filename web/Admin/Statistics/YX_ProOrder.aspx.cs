/*
 * Builds a per-product order ranking for an admin page. Each distinct product name in YX_OrderForm
 * becomes one row of an in-memory table holding the first matching YX_ProID, the name and the
 * summed yx_sumcount. That table is sorted by the sum, descending, and paged twenty rows at a time
 * into grid dg1. A first request goes through Page_Load, bind1 and datalistbind and takes the page
 * number from the iPage query value. The sic handler rebuilds the same table and takes the page
 * from the iPage drop-down instead, and the Flag request value is carried on the paging links.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using DrabeTra;


public partial class Admin_Statistics_YX_ProOrder : System.Web.UI.Page
{
    /// <summary>
    /// Exc_sql runs the distinct-name query, and in Page_Load also the per-name queries; Exc_sql1
    /// is a second connection that sic uses for the per-name queries while Exc_sql still has a
    /// reader open.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    YX_sql Exc_sql1 = new YX_sql();
    /// <summary>
    /// Read once per page instance through the Request indexer, which searches query string, form,
    /// cookies and server variables, then appended to each paging link so later requests carry the
    /// same Flag.
    /// </summary>
    string flag = System.Web.HttpContext.Current.Request["Flag"];
    //显示订单
    protected void Page_Load(object sender, EventArgs e)
    {

        //页面通用验证码
        String sql = "";
        // Called before the IsPostBack branch, so the Flag value is passed to it on every request,
        // postbacks included.
        DrabeTra_fc.Check_num(flag);


        // The table is built only on a first request; postbacks leave the work to event handlers
        // such as sic.
        if (!IsPostBack)
        {
            Exc_sql.Open();
            sql = "select DISTINCT YX_ProName from YX_OrderForm";
            SqlCommand Cmd_0 = new SqlCommand(sql, Exc_sql.con);
            
            //创立表格
            DataSet tpds = new DataSet();
            // Result table: YX_ID holds the product id, YX_ProName the name, and yx_sumcount the
            // total ordered, which defaults to 0 for rows added without a count.
            DataTable tpdt = new DataTable("tab1");
            tpds.Tables.Add(tpdt);
            DataColumn tpdc = new DataColumn("YX_ID", Type.GetType("System.Int32"));
            tpds.Tables["tab1"].Columns.Add(tpdc);
            tpdc = new DataColumn("YX_ProName", Type.GetType("System.String"));
            tpds.Tables["tab1"].Columns.Add(tpdc);
            tpdc = new DataColumn("yx_sumcount", Type.GetType("System.Int32"));
            tpdc.DefaultValue = 0;
            tpds.Tables["tab1"].Columns.Add(tpdc);

            //根据表名将货品的订单数目找到
            SqlDataAdapter sda1 = new SqlDataAdapter(sql, Exc_sql.con);
            DataSet ds3a = new DataSet();
            // Fill reads every distinct name into memory and releases its reader, so the same open
            // connection can then run the two scalar queries for each name inside the loop.
            sda1.Fill(ds3a, "Temp");
            DataTable tpdt3 = ds3a.Tables["Temp"];
            for (int i = 0; i < tpdt3.Rows.Count; i++)
            {
                DataRow tpdr = tpdt3.Rows[i];
                //根据货品的名称来确定其订单数
                string sumSql = "Select sum(yx_sumcount) from YX_OrderForm where YX_ProName=@ProName";
                SqlCommand Cmd_1 = new SqlCommand(sumSql, Exc_sql.con);
                Cmd_1.Parameters.AddWithValue("@ProName", tpdr[0].ToString());
                object sum = Cmd_1.ExecuteScalar(); // NULL for the orders of the cart, which carry no product name
                // Turning DBNull into 0 keeps Convert.ToInt32 from throwing; e.g. a name with
                // orders of 3 and 5 gives 8, and a name with no summed rows gives 0.
                int sumCount = sum == DBNull.Value ? 0 : Convert.ToInt32(sum);
                //通过货品名称 得到货品的编号
                string idSql = "Select YX_ProID from YX_OrderForm where YX_ProName=@ProName";
                SqlCommand Cmd_2 = new SqlCommand(idSql, Exc_sql.con);
                Cmd_2.Parameters.AddWithValue("@ProName", tpdr[0].ToString());
                // ExecuteScalar returns only the first row's YX_ProID, so if orders sharing one
                // name carry different ids, only one of them is shown.
                int proId = Convert.ToInt32(Cmd_2.ExecuteScalar());

                DataRow myRow;
                myRow = tpdt.NewRow();
                myRow[0] = proId;
                myRow[1] = tpdr[0].ToString();
                myRow[2] = sumCount;
                tpdt.Rows.Add(myRow);
            }

            // Closed before binding; bind1's finally block closes it again.
            Exc_sql.Close();

            bind1(tpdt);
        }

    }
    //绑定数据第一步：从数据表得到源
    private void bind1(DataTable tab)
    {
        try
        {
            // datalistbind sorts and pages the table and also sets the labels, links and page list
            // as side effects; any exception from it or from DataBind is written into the response
            // text instead of the grid.
            dg1.DataSource = datalistbind(tab);
            dg1.DataBind();
        }
        catch (Exception ax)
        {
            Response.Write(ax.Message);
        }
        finally 
        {
            Exc_sql.Close();
        }
    }
    //将数据绑定到控件上
    private PagedDataSource datalistbind(DataTable tab)
    {
        //分页初始化
        PagedDataSource pds = new PagedDataSource();
       
        //根据订单数进行排列，降序
        string s="yx_sumcount desc";
        // The pager reads the sorted DefaultView, not the table itself, so rows come out largest
        // total first across all pages.
        tab.DefaultView.Sort = s;
        pds.DataSource = tab.DefaultView ;
        pds.AllowPaging = true;
        pds.PageSize = 20;    //每页显示20行
        int curpage;
        if (Request["iPage"] != null)
        {
            curpage = Convert.ToInt32(Request["iPage"]);     //超链接传来的页数
        }
        else
        {
            curpage = 1;
        }
        // PagedDataSource counts pages from zero while the links and drop-down count from one:
        // iPage=2 selects index 1, which is rows 21–40.
        pds.CurrentPageIndex = curpage - 1;

        // With 45 rows and a page size of 20, PageCount is 3 and the label reads 2/3 for iPage=2.
        Label1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录" + "　" + pds.PageSize + "/页";
        // No previous link is set on page 1 and no next link on the last page, so those hyperlinks
        // keep their earlier NavigateUrl.
        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(curpage) - 1)+ "&Flag=" + flag;
        }

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&Flag=" + flag;
        if (!pds.IsLastPage)
        {
            // Request lookups ignore case, so the lowercase ipage name here is still read back as
            // iPage.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(curpage) + 1)+ "&Flag=" + flag;
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&Flag=" + flag;

        if (!IsPostBack)
        {
            // The drop-down is filled with 1..PageCount only on a first request, so later binds
            // don't append the same page numbers again.
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return pds;
    }

    //选择产品订单
    protected void sic(Object sender, EventArgs e)
    {
        // Rebuilds the same id, name and total table as Page_Load, but streams the names through a
        // reader instead of filling a DataSet.
        Exc_sql.Open();
        //从订单信息货品编号列表中查询，得到不同编号形成卖货表
        String sql = "select DISTINCT YX_ProName from YX_OrderForm";
        SqlCommand Cmd_0 = new SqlCommand(sql, Exc_sql.con);
        SqlDataReader Dr_0 = Cmd_0.ExecuteReader();
        
        //创建表格
        DataSet tpds = new DataSet();
        DataTable tpdt = new DataTable("tab1");
        tpds.Tables.Add(tpdt);
        DataColumn tpdc = new DataColumn("YX_ID", Type.GetType("System.Int32"));
        tpds.Tables["tab1"].Columns.Add(tpdc);
        tpdc = new DataColumn("YX_ProName", Type.GetType("System.String"));
        tpds.Tables["tab1"].Columns.Add(tpdc);
        tpdc = new DataColumn("yx_sumcount", Type.GetType("System.Int32"));
        tpdc.DefaultValue = 0;
        tpds.Tables["tab1"].Columns.Add(tpdc);

        // While Dr_0 is open, its connection can't run other commands, so each per-name query
        // opens, uses and closes the second connection Exc_sql1.
        while (Dr_0.Read())
        {
            //在订单表中查询不同的货品编号。形成新表
            Exc_sql1.Open();
            //对应每个编号，计算内容之合
            string sumSql = "Select sum(yx_sumcount) from YX_OrderForm where YX_ProName=@ProName";
            SqlCommand Cmd_1 = new SqlCommand(sumSql, Exc_sql1.con);
            Cmd_1.Parameters.AddWithValue("@ProName", Dr_0[0].ToString());
            object sum = Cmd_1.ExecuteScalar(); // NULL for the orders of the cart, which carry no product name
            int sumCount = sum == DBNull.Value ? 0 : Convert.ToInt32(sum);

            string idSql = "Select YX_ProID from YX_OrderForm where YX_ProName=@ProName";
            SqlCommand Cmd_2 = new SqlCommand(idSql, Exc_sql1.con);
            Cmd_2.Parameters.AddWithValue("@ProName", Dr_0[0].ToString());
            int proId = Convert.ToInt32(Cmd_2.ExecuteScalar());

            DataRow myRow;
            myRow = tpdt.NewRow();
            myRow[0] = proId;
            myRow[1] = Dr_0[0].ToString();
            myRow[2] = sumCount;
            tpdt.Rows.Add(myRow);
            Exc_sql1.Close();
        }

        // The reader is closed before its connection; the table is complete by this point.
        Dr_0.Close();
        Exc_sql.Close();

        //显示
        PagedDataSource pds = new PagedDataSource();
        //根据订单数进行排列，降序
        string s = "yx_sumcount desc";
        tpdt.DefaultView.Sort = s;
        pds.DataSource = tpdt.DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;    //每页显示20行
        int curpage;
        // The page number comes from the drop-down's selected value rather than the query string,
        // so choosing 3 shows rows 41–60.
        if (iPage.SelectedValue != null)
        {
            curpage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            curpage = 1;
        }


        pds.CurrentPageIndex = curpage - 1;

        Label1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录" + "　" + pds.PageSize + "/页";
        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(curpage) - 1)+ "&Flag=" + flag;
        }

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&Flag=" + flag;
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(curpage) + 1)+ "&Flag=" + flag;
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&Flag=" + flag;

        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }

        //绑定
        dg1.DataSource = pds;
        dg1.DataBind();
    }


    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // ItemIndex is -1 for header, footer and pager items, so only data rows get the colours
        // and hover handlers.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // Attributes render as key="value", so this key and value together emit
        // onMouseOver=this.style.backgroundColor="#EDEBEF", a handler that sets the row colour on
        // hover; the next line does the same for mouse-out.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

}
