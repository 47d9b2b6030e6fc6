/*
 * Shows YX_LoginInfo rows newest first in dg1, 20 rows per page. Rows can be deleted singly
 * through the YX_MID query value or in bulk through the posted YX_CH checkbox values. Page_Load
 * binds the grid on every request through bind and datalistbind, which read the page number from
 * the request; sic rebinds for the page picked in the iPage list. Both paging paths set the same
 * labels and navigation links, so a change to one usually belongs in the other.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DrabeTra;
public partial class Admin_YX_Login_info : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string YX_MID = Request.QueryString["YX_MID"];
        // Returning false from onclick cancels the postback, so the page's isdel script function
        // gates the bulk delete.
        Button1.Attributes.Add("onclick", "return isdel()");
        // Binding runs before the single-row delete; after a delete, the redirect below reloads
        // the page and the grid is rebuilt from the shortened table.
        bind();//绑定信息
        Exsql.Open();//打开数据库
        //删除单条记录代码
        if (YX_MID != null)
        {
            // Only a numeric YX_MID reaches the delete, and Convert.ToInt32 writes it into the
            // statement as a number.
            if (!DrabeTra_fc.RteNum(YX_MID))
            {
                Server.Transfer("../erro.html", false); 
            }
            else
            {
                string sql = "delete from YX_LoginInfo where YX_ID=" + Convert.ToInt32(YX_MID);
                SqlCommand com = new SqlCommand(sql, Exsql.con);
                com.ExecuteNonQuery();
                Exsql.Close();
                Response.Redirect("YX_Login_Info.aspx");
            }
        }
        // Closes the connection opened above when no single-row delete has redirected away.
        Exsql.Close();
    }

    //绑定获取信息，读取信息
    void bind()
    {
        // Any error while querying or binding is written into the page as text, and the connection
        // is closed after the try either way.
        try
        {
            Exsql.Open();
            string sql = "select * from YX_LoginInfo order by YX_ID desc";
            DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
            DataSet dst = db.Db_ds(sql, "YX_info"); dg1.DataSource = datalistbind(dst);
            dg1.DataBind();
        }
        catch (Exception err) { Response.Write(err.Message); }
        Exsql.Close();
    }
    //分页代码
    PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource page = new PagedDataSource();
        page.DataSource = dst.Tables[0].DefaultView;
        page.AllowPaging = true;
        // With 45 rows, PageCount is 3, and iPage=2 selects index 1, which holds rows 21 to 40.
        page.PageSize = 20;
        int iPagu;
        if (Request["iPage"] != null)
        {
            iPagu = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            iPagu = 1;
        }
        // The requested page number counts from 1, while CurrentPageIndex counts from 0.
        page.CurrentPageIndex = iPagu - 1;
        Label1.Text = "<span class='If'>当前页：第" + iPagu.ToString() + "/" + page.PageCount + "页</span>";
        Label2.Text = "<span class='If'>共有" + page.DataSourceCount + "条记录　" + page.PageSize + "/页</span>";
        // The previous and next links are set only when a neighbouring page exists; the first and
        // last links are always set.
        if (!page.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iPagu) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + 1;
        if (!page.IsLastPage)
        {
            // The "ipage" spelling still finds iPage, because request value lookups ignore the
            // case of the key.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iPagu) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + page.PageCount;

        // Items are added only on the first load, so postbacks do not add the page numbers again.
        if (!IsPostBack)
        {
            for (int i = 1; i < page.PageCount + 1; i++)
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }

        return page;

    }


    protected void sic(object sender, EventArgs e)
    {
        // Repeats the query and paging of bind and datalistbind, but takes the page number from
        // the iPage list's selected value instead of the request, then binds dg1 to that page.
        Exsql.Open();
        string strSQL = "select * from YX_LoginInfo order by YX_ID desc";
        DrabeTra.SolsaLio_DB Db = new DrabeTra.SolsaLio_DB(); DataSet Ds = Db.Db_ds(strSQL, "loginfo");
        PagedDataSource pds = new PagedDataSource(); pds.DataSource = Ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int iPagu;
        if (iPage.SelectedValue != null)
        {
            iPagu = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            iPagu = 1;
        }
        pds.CurrentPageIndex = iPagu - 1;
        Label1.Text = "<span class='If'>当前页：第" + iPagu.ToString() + "/" + pds.PageCount + "页</span>";
        Label2.Text = "<span class='If'>共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页</span>";
        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iPagu) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + 1;
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iPagu) + 1);
        }

        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }


        //为分页绑定数据源
        dg1.DataSource = pds;
        //为DataGrid绑定数据源
        dg1.DataBind();
        //数据库关闭
        Exsql.Close();


    }

    public string check_login(int i)
    {
        // A value of 1 gives a tick, and any other value gives a cross.
        if (i == 1)
        {
            return "√";
        }
        else
        {
            return "×";
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            // Checkboxes that share the name YX_CH post their values as one comma-joined string,
            // such as "3,7,12"; null means none was checked.
            string YX_CH = Request.Form["YX_CH"];
            if (YX_CH == null)
            {
                DrabeTra_fc.Show_Msg("请选择要删除的数据");
                return;

            }

            Exsql.Open();
            string ids = "";
            if (YX_CH != null)
            {
                foreach (string part in YX_CH.Split(','))
                {
                    int id;
                    // Only parts that parse as integers are kept, so "3, x,12" becomes "3,12".
                    if (int.TryParse(part.Trim(), out id))
                        ids += (ids == "" ? "" : ",") + id;
                }
            }
            string sql = "Delete from YX_LoginInfo where YX_ID in (" + ids + ")";
            // Errors in the delete are caught and discarded; the finally closes the connection,
            // and the success message follows in every case.
            Exsql.Executesql(sql);

        }
        catch (Exception)
        {
        }
        finally
        {
            Exsql.Close();
        }

        DrabeTra_fc.Show_Msg("操作成功", "YX_Login_info.aspx");

    }



}
