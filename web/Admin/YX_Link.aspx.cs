/*
 * Manages rows of YX_Link through the YX_FS and YX_MID query parameters and two panels: Panel1
 * holds the paged list in dg1 and Panel2 the add/edit form. Page_Load does one of these: lists
 * rows, fills the form from one row for Edit, sets YX_Ver to 1 (SJ) or 0 (NSJ), deletes a row, or
 * opens an empty form for Add. Button1_Click saves the form as an insert or an update, depending
 * on the id kept in HiddenField1. Button2_Click deletes the checked rows.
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
public partial class Admin_YX_Link : System.Web.UI.Page
{
    /// <summary>
    /// Shared connection helper for the page's queries and commands.
    /// </summary>
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    
    protected void Page_Load(object sender, EventArgs e)
    {
    
        string sj, sc, sql;
        sj = Request.QueryString["YX_FS"];
        sc = Request.QueryString["YX_MID"];
        sql = "";
        if (!IsPostBack)
        {
            // A missing YX_FS is null, which is not equal to an empty string, so this block runs
            // for it too. None of its branches match null, and the list is then shown below.
            if (sj != "")
            {
                if (sj == "Edit")
                {
                    Panel1.Visible = false;
                    // Convert.ToInt16 turns a missing YX_MID into 0 and lets only a number into
                    // the SQL; ids above 32767 overflow and throw.
                    sql = "select top 1 * from YX_Link where YX_id=" + Convert.ToInt16(sc);
                    SqlDataReader sqlr;
                    sqlr = Exc_sql.Re_dr(sql);
                    // Columns are read by position into the form (0 id, 1 name, 2 type, 3 URL, 4
                    // logo, 5 YX_Ver), so this depends on the column order of YX_Link.
                    if (sqlr.Read())
                    {
                        if (Convert.ToInt32(sqlr[2]) == 1)
                            RadioButton1.Checked = true;
                        else
                            RadioButton2.Checked = true;
                        if (Convert.ToInt32(sqlr[5]) == 1)
                            tj.Checked = true;
                        YX_fcname.Text = sqlr[1].ToString();
                        imgUrl.Text = sqlr[4].ToString();
                        YX_fcurl.Text = sqlr[3].ToString();
                        // Keeping the id here is what makes the later Button1_Click run an update
                        // instead of an insert.
                        HiddenField1.Value = sqlr[0].ToString();
                    }
                    sqlr.Close();
                }

                // SJ and NSJ set YX_Ver, the flag the tj checkbox edits, to 1 or 0.
                if (sj == "SJ")
                {

                    Exc_sql.Open();
                    sql = "Update YX_Link set YX_Ver=1 where YX_ID=" + Convert.ToInt16(sc);
                    Exc_sql.YX_ExecSql(sql);
                    Exc_sql.Close();

                    // Each action redirects to the plain page, which lists rows again, and a
                    // reload then does not repeat the action.
                    Response.Redirect("YX_Link.aspx");
                }


                if (sj == "NSJ")
                {

                    Exc_sql.Open();
                    sql = "Update YX_Link set YX_Ver=0 where YX_ID=" + Convert.ToInt16(sc);
                    Exc_sql.YX_ExecSql(sql);
                    Exc_sql.Close();

                    Response.Redirect("YX_Link.aspx");
                }


                if (sj == "Del")
                {
                    Exc_sql.Open();
                    sql = "delete from YX_Link where YX_ID=" + Convert.ToInt16(sc);
                    Exc_sql.YX_ExecSql(sql);
                    Exc_sql.Close();

                    Response.Redirect("YX_Link.aspx");
                }
                // Add starts with RadioButton1 checked, which Button1_Click saves as type 1.
                // HiddenField1 stays empty, so the save becomes an insert.
                if (sj == "Add")
                {
                    Panel2.Visible = true;
                    Panel1.Visible = false;
                    RadioButton1.Checked = true;

                }
            }
            // Only a request without YX_FS shows the list.
            if (sj == null)
            {
                Panel2.Visible = false;
                Panel1.Visible = true;
                this.bind();
            }

        }
    }
    /// <summary>
    /// Loads every YX_Link row, newest id first, and binds dg1 through datalistbind. An exception's
    /// message is written to the response, and the connection is closed either way.
    /// </summary>
    private void bind()
    {
        try
        {
            Exc_sql.Open();
            string sqtop = "select * from YX_Link order by YX_ID desc";
            DrabeTra.SolsaLio_DB db1 = new DrabeTra.SolsaLio_DB();
            System.Data.DataSet ds1 = db1.Db_ds(sqtop, "YX_Prodect");
            dg1.DataSource = datalistbind(ds1);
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
    /// <summary>
    /// Pages the same way as the yx_ts admin page, with 20 rows per page and a 1-based page taken
    /// from iPage. Example: 41 rows give PageCount 3, and iPage=3 shows the last row alone.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pdsrc = new PagedDataSource();
        pdsrc.DataSource = dst.Tables[0].DefaultView;
        pdsrc.AllowPaging = true;
        pdsrc.PageSize = 20;
        int curpage;
        if (Request["iPage"] != null)
        {
            curpage = Convert.ToInt32(Request["iPage"]);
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
            // These links carry only iPage, since this page has no mode parameter.
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(curpage) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!pdsrc.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(curpage) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pdsrc.PageCount;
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
    /// Re-queries every row and shows the page chosen in the iPage drop-down, repeating the
    /// datalistbind steps with SelectedValue in place of the query string.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string sqtop = "select * from YX_Link order by YX_ID desc";
        DrabeTra.SolsaLio_DB db1 = new DrabeTra.SolsaLio_DB();
        System.Data.DataSet ds1 = db1.Db_ds(sqtop, "loginfo");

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
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(curpage) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!pdsrc.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(curpage) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pdsrc.PageCount;
        if (!IsPostBack)
        {
            for (int i = 1; i < pdsrc.PageCount + 1; i++)
            {

                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));



            }
        }
        dg1.DataSource = pdsrc;
        dg1.DataBind();
    }
    /// <summary>
    /// 显示状态
    /// </summary>
    /// <param name="bs"></param>
    /// <returns></returns>
    public string Ret_stat(int bs)
    {
        string va;

        // 1 gives a red tick; any other value, including 0, gives a grey cross.
        if (bs == 1)
        {
            va = "<span style='color:red'>" + "√" + "</span>";
        }
        else
        {
            va = "<span style='color:#cccccc'>" + "×" + "</span>";
        }

        return va;
    }
    /// <summary>
    /// Same hover styling as the yx_ts page: data rows only, with the script text carried in the
    /// attribute names.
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
    /// Deletes the rows whose YX_CH checkboxes were posted; "4,9" deletes ids 4 and 9.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {

        Exc_sql.Open();
        string strCh = Request.Form["YX_CH"];
        string strSql;
        // ToIdList reduces the checked YX_CH values to a list of integers; if none parse, nothing
        // is deleted.
        strSql = "delete from YX_Link where YX_ID in (" + ToIdList(strCh) + ")";
        if (ToIdList(strCh) != "")
            Exc_sql.YX_ExecSql(strSql);

        // Closed before Response.Redirect, which ends the request.
        Exc_sql.Close();
        Response.Redirect("YX_Link.aspx");
    }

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
    /// Saves the form. Name, logo and URL are read from the posted fields by name, type comes from
    /// the radio buttons (RadioButton1 gives 1, RadioButton2 gives 0), and tj sets YX_Ver.
    /// HiddenField1 decides the statement: empty or 0 inserts a new row, and any other id updates
    /// that row.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string name = Request["YX_fcname"].ToString();
        string logo = Request["imgUrl"].ToString();
        string url = Request["YX_fcurl"].ToString();
        int type = 0;
        int isvisble = 0;
        if (RadioButton1.Checked)
        {
            type = 1;
        }
        else if(RadioButton2.Checked)
        {
            type = 0;
        }
        if (tj.Checked)
        {
            isvisble = 1;
        }
        else
        {
            isvisble = 0;
        }
        int imgid = 0;
        if (Request["HiddenField1"] != null && Request["HiddenField1"] != "")
        {
            imgid = Convert.ToInt32(Request["HiddenField1"]);
        }
       
        if (imgid == 0)
        {
            // Values are sent as parameters rather than joined into the SQL. SqlClient matches
            // them by name, so their order need not follow the column list. The VarChar parameters
            // have size 50, so longer text is cut to 50 characters.
            string strSql = "insert into YX_Link (YX_WebName,YX_Type,YX_Ver,YX_Logo,YX_Url,YX_UserType) values (@YX_WebName,@YX_Type,@YX_Ver,@YX_Logo,@YX_Url,@YX_UserType)";
            Exc_sql.Open();
            SqlCommand cmd = new SqlCommand(strSql, Exc_sql.con);
            cmd.Parameters.Add(new SqlParameter("@YX_WebName", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_WebName"].Value = name;
            cmd.Parameters.Add(new SqlParameter("@YX_Type", SqlDbType.SmallInt));
            cmd.Parameters["@YX_Type"].Value = type;
            cmd.Parameters.Add(new SqlParameter("@YX_Ver", SqlDbType.SmallInt));
            cmd.Parameters["@YX_Ver"].Value = isvisble;
            cmd.Parameters.Add(new SqlParameter("@YX_Url", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_Url"].Value = url;
            cmd.Parameters.Add(new SqlParameter("@YX_Logo", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_Logo"].Value = logo;
            cmd.Parameters.Add(new SqlParameter("@YX_UserType", SqlDbType.VarChar, 50));
            // YX_UserType is set to 1 on insert only; the update leaves the stored value as it is.
            cmd.Parameters["@YX_UserType"].Value = 1;
            cmd.ExecuteNonQuery();
            Exc_sql.Close();
        }
        else
        {
            string strSql = "update yx_link set YX_WebName=@YX_WebName,YX_Type=@YX_Type,YX_Ver=@YX_Ver,YX_Url=@YX_Url,YX_logo=@YX_Logo where yx_id=@YX_ID";
            Exc_sql.Open();
            SqlCommand cmd = new SqlCommand(strSql, Exc_sql.con);
            cmd.Parameters.Add(new SqlParameter("@YX_WebName", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_WebName"].Value = name;
            cmd.Parameters.Add(new SqlParameter("@YX_Type", SqlDbType.SmallInt));
            cmd.Parameters["@YX_Type"].Value = type;
            cmd.Parameters.Add(new SqlParameter("@YX_Ver", SqlDbType.SmallInt));
            cmd.Parameters["@YX_Ver"].Value = isvisble;
            cmd.Parameters.Add(new SqlParameter("@YX_Url", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_Url"].Value = url;
            cmd.Parameters.Add(new SqlParameter("@YX_Logo", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_Logo"].Value = logo;
            cmd.Parameters.Add(new SqlParameter("@YX_ID", SqlDbType.Int));
            cmd.Parameters["@YX_ID"].Value = imgid;
            cmd.ExecuteNonQuery();
            Exc_sql.Close();
        }
        // The script is written ahead of the page markup: it shows a confirmation and then loads
        // the list.
        Response.Write("<script>alert('操作成功！');location.href='YX_Link.aspx'</script>");

    }





    /// <summary>
    /// 0 gives 文字 (text) and any other value gives 图片 (image), matching the type Button1_Click
    /// stores from the radio buttons.
    /// </summary>
    public string GetTypename(int typeid)
    {
        string wztype = "";
        if (typeid == 0)
        {
            wztype = "文字";
        }
        else
        {
            wztype = "图片";
        }

        return wztype;
    }
    public string dismc(int id)
    {
        // Returns an empty string for any id.
        string outstr = "";
        return outstr;
    }
}
