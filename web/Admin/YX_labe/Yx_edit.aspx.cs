/*
 * Lets an administrator browse, rename and delete labels stored in yx_labewrite, along with their
 * entries in yx_labeviwe. chax fills the label dropdown. bind then loads the selected label: its
 * value goes into TextBox1 wrapped as {$...$}, and its top-level entries (yx_paretid 0) go into
 * the DataG grid, with each type-1 entry followed by its child rows. But_xg works across two
 * clicks: the first unlocks the text boxes and the second writes the update. But_sc and the grid's
 * delete command remove rows children first. Editing a single row is handed to yx_labeupdat.aspx
 * through its upnum query string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Caching;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public class Admin_YX_labe_Yx_edit : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    protected global::Admin_YX_CheckLogin chk1;
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink1;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink2;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink3;
    
    protected global::System.Web.UI.WebControls.Label Label2;
    
    protected global::System.Web.UI.WebControls.DropDownList DropDown_name;
    
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    
    protected global::System.Web.UI.WebControls.Label Label3;
    
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    
    protected global::System.Web.UI.WebControls.Button But_xg;
    
    protected global::System.Web.UI.WebControls.Button But_sc;
    
    protected global::System.Web.UI.WebControls.DataGrid DataG;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected global::Admin_Admin_Btm chp1;
    
    protected global::PetShop.Model.ProfileCommon Profile {
        get {
            return ((global::PetShop.Model.ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// A page instance is rebuilt on every request, so this field only holds the grid page index
    /// for the current request. The value is also copied into Session["currentIndexs"] so that it
    /// outlives the postback.
    /// </summary>
    public int currentIndex;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs only on the first load. On postbacks the dropdown and grid come back from view
        // state, and rebuilding them here would clear the user's selection before the event
        // handlers read it.
        if (!IsPostBack)
        {
            // chax must run before bind, because bind reads DropDown_name.SelectedItem. On first
            // load that item is the placeholder, so normally no label matches and the grid stays
            // empty.
            chax();
            bind();
            currentIndex = DataG.CurrentPageIndex;
            Session["currentIndexs"] = currentIndex;
        }
    }
    /// <summary>
    /// Rebuilds the label dropdown: the placeholder first, then every yx_name from yx_labewrite in
    /// reader order. Clearing the items drops the selection back to the placeholder. The edit and
    /// delete handlers call this afterwards so that renamed or removed labels show up.
    /// </summary>
    public void chax()
    {
        DataG.Dispose();
        TextBox2.Visible = false;
        DropDown_name.Items.Clear();
        // The placeholder sits at index 0, so real labels start at index 1. bind treats it like
        // any other name and looks it up in the table.
        DropDown_name.Items.Add("选择标签");
        YX_sql sqlh = new YX_sql();//创建对象
        sqlh.Open();
        string sglh = "select * from yx_labewrite";
        SqlDataReader drlh = sqlh.Re_dr(sglh);
        try
        {
            while (drlh.Read())
            {

                DropDown_name.Items.Add(drlh["yx_name"].ToString());

            }
        }
        catch (Exception erro)
        {
            // A read error is written into the page output, and the dropdown keeps whatever items
            // were added before the failure.
            Response.Write(erro.Message);
        }
        finally
        {
            sqlh.Close();
        }


    }


    /// <summary>
    /// Reloads the value box and the grid for the newly chosen label.
    /// </summary>
    protected void DropDown_name_SelectedIndexChanged(object sender, EventArgs e)
    {
        bind();
    }
    /// <summary>
    /// Two-step edit. One click strips the {$ $} markers and unlocks TextBox1 and TextBox2; the
    /// next click saves the name and value, then locks the boxes again.
    /// </summary>
    protected void But_xg_Click(object sender, EventArgs e)
    {

        // Nothing happens while the value box is empty, for example when bind found no label and
        // left it blank.
        if((TextBox1.Text.Trim().ToString()==null)||(TextBox1.Text.Trim().ToString()==""))
        { return; }

      
      
        string tv = null;
        // The button caption doubles as the mode flag. The confirm caption means the boxes are
        // unlocked and this click must save; any other caption means this click unlocks them.
        if (But_xg.Text.ToString() == "确定修改")
        {
            string tvpath = null;
            string strwrite = DropDown_name.SelectedItem.Text.ToString();//选中标签就的名字

            // A blank new name keeps the old one, so an update can change only the value.
            if ((TextBox2.Text.Trim().ToString() == null) || (TextBox2.Text.Trim().ToString() == ""))//标签名字
            { tvpath = DropDown_name.SelectedItem.Text.ToString(); }
            else
            { tvpath = TextBox2.Text.Trim().ToString(); }

            YX_sql sqlva = new YX_sql();//创建对象
            sqlva.Open();

            // The label's yx_id is looked up by its current name. Single quotes are doubled so
            // that a name containing an apostrophe still forms a valid string literal.
            string sqlstrid = "select yx_id from yx_labewrite where yx_name='" + strwrite.Replace("'", "''") + "'";//选中标签的id
            int txidwname = sqlva.YX_Execint(sqlstrid);
           
            // A result of 0 counts as no such label, and the click then does nothing visible.
            if (txidwname != 0)
            {
                try
                {
                    // Name and value are written in one statement keyed by yx_id. A rename
                    // therefore leaves the label's yx_labeviwe rows, which point to it through
                    // yx_bigid, still attached.
                    sqlstrid = "update yx_labewrite set yx_name = '" + tvpath.Replace("'", "''") + "', yx_value='" + TextBox1.Text.Trim().ToString().Replace("'", "''") + "' where yx_id='" + txidwname + "' ";
                    sqlva.YX_ExecSql(sqlstrid);
                    sqlva.Close();
                }
                catch (Exception tx)
                {
                    Response.Write("<script language=javascript>alert('操作失败');</script>");
                    TextBox2.Visible = false;
                    TextBox1.ReadOnly = true;
                    But_xg.Text = "修  改";
                    // On failure the page returns to read-only mode and the dropdown is reloaded.
                    this.chax();
                    return;
                }

                // chax resets the dropdown to the placeholder, so the renamed label must be
                // reselected to see its grid. The value box is rewrapped from the saved text, so
                // abc becomes {$abc$}.
                this.chax();
                TextBox1.Text = "{$" + TextBox1.Text.Trim() + "$}";
                Response.Write("<script language=javascript>alert('操作成功');</script>");
                TextBox2.Visible = false;
                TextBox1.ReadOnly = true;
                But_xg.Text = "修  改";
               
            }
        }
        else
        {
           
            tv = TextBox1.Text.Trim().ToString();
            // Strips the two-character markers from both ends. {$abc$} has length 7, so
            // Substring(2, 3) yields abc. The text needs at least 4 characters, which anything
            // produced by bind has.
            tv = tv.Substring(2,tv.Length-4);
            // The current name is copied into TextBox2, so saving without touching it keeps the
            // name.
            TextBox2.Text = DropDown_name.SelectedItem.Text.ToString();
            TextBox1.Text = tv;
            TextBox2.Visible = true;
            TextBox1.ReadOnly = false;
            But_xg.Text = "确定修改";


        }



    }


    /// <summary>
    /// Deletes the selected label and everything under it in this order: the children of each
    /// top-level entry, then the top-level entries, then the yx_labewrite row itself.
    /// </summary>
    protected void But_sc_Click(object sender, EventArgs e)
    {
        //删除按钮


        YX_sql sqla = new YX_sql();//创建对象
        sqla.Open();
        string sgl= DropDown_name.SelectedItem.Text.ToString();
        string strs = "select yx_id from yx_labewrite where yx_name='" + sgl.Replace("'", "''") + "'";
        // A result of 0 means no label has that name (for example the placeholder), and nothing is
        // deleted or reported.
        int wnid = sqla.YX_Execint(strs);

        if (wnid != 0)//判断子Id
        {
            // The top-level entries of this label are its yx_labeviwe rows with yx_paretid 0.
            strs = "select yx_id from yx_labeviwe where yx_bigid='" + wnid + "'and yx_paretid='" + 0 + "'";
            SqlDataAdapter sqlda = new SqlDataAdapter(strs, sqla.con);
            SqlCommand sqlm = new SqlCommand(strs);
            DataSet ds = new DataSet();

            sqlda.Fill(ds, "tab");
            //这儿开始了删除操作
            try
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        int b = Convert.ToInt32(ds.Tables[0].Rows[i][0].ToString());


                        strs = "select yx_id from yx_labeviwe where yx_bigid='" + wnid + "'and yx_paretid='" + b + "'";
                        sqlda = new SqlDataAdapter(strs, sqla.con);
                        sqlm = new SqlCommand(strs);
                        DataSet dsva = new DataSet();
                        sqlda.Fill(dsva, "tab");
                        

                        for (int j = 0; j < dsva.Tables[0].Rows.Count; j++)
                        {
                            // This same delete runs once per child found. The first pass removes
                            // every child of b, and later passes match nothing.
                            strs = "delete yx_labeviwe where yx_bigid='" + wnid + "'and yx_paretid='" + b + "'";
                            sqla.YX_ExecSql(strs);

                        }
                        // Removes all top-level entries of the label on the first pass. Later
                        // passes still take their ids from the already filled ds, so their
                        // children are still deleted above.
                        strs = "delete yx_labeviwe where yx_bigid='" + wnid + "'and yx_paretid='" + 0 + "'";
                        sqla.YX_ExecSql(strs);


                    }
                }
                //删除父ID嘞
                strs = "delete yx_labewrite where yx_id='" + wnid + "'";
                // The label row goes last. It is also deleted when the label had no entries,
                // because this step sits outside the row-count check.
                sqla.YX_ExecSql(strs);
                sqla.Close();
            }
            catch (Exception tv)
            {
                // The dropdown is reloaded before the failure alert, so it reflects whatever rows
                // were already removed.
                this.chax();
                Response.Write("<script language=javascript>alert('操作失败');</script>");
                return;
            }

            // Reloading the dropdown removes the deleted label from the list.
            this.chax();
        Response.Write("<script language=javascript>alert('操作成功');</script>");
       
        }
    }

  

    /// <summary>
    /// Loads the selected label. Its value goes into TextBox1 as {$value$}, and a two-column table
    /// (yx_id, yx_name) goes into DataG. A type-1 entry is followed by its children, a type-0 entry
    /// stands alone, and entries of any other type are left out. The edit and delete handlers read
    /// the id from the first cell, so yx_id must stay the first column.
    /// </summary>
    public void bind()
    {

        // The box, caption and name field are reset first, so an unknown name leaves an empty
        // value box in read-only mode.
        TextBox1.Text = null;    
        DataG.Dispose();
        But_xg.Text = "修  改";
        TextBox2.Visible = false;
        // ListItem.ToString returns the item's text, which is the label name.
        string strname = DropDown_name.SelectedItem.ToString();
        YX_sql sqlname = new YX_sql();//创建对象
        string strid = "select yx_id,yx_type,yx_value from yx_labewrite where yx_name='" + strname.Replace("'", "''") + "'";//创建数据库选择语句
        // SqlDataAdapter.Fill opens a closed connection and closes it again afterwards, so these
        // queries need no Open call.
        SqlDataAdapter dane = new SqlDataAdapter(strid, sqlname.con);
        SqlCommand comd = new SqlCommand(strid);
        DataSet dset = new DataSet();
        DataTable dta = new DataTable();
        DataColumn datc1 = new DataColumn("yx_id");
        DataColumn datc2 = new DataColumn("yx_name");
        dta.Columns.Add(datc1);
        dta.Columns.Add(datc2);
        dane.Fill(dset, "tab");
        // When no label matches, DataG is not rebound here, so its rows are not cleared.
        if (dset.Tables[0].Rows.Count != 0)
        {
           TextBox1.Text= "{$" + dset.Tables[0].Rows[0]["yx_value"].ToString() + "$}";
            // b is the label id, which yx_labeviwe rows refer to as yx_bigid.
            int b = Convert.ToInt32(dset.Tables[0].Rows[0]["yx_id"].ToString());//父ID放在b中
            strid = "select yx_id ,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_bigid='" + b + "'"
               + " and yx_paretid='" + 0 + "'"; //创建语句查出子ID
            dane = new SqlDataAdapter(strid, sqlname.con);
            comd = new SqlCommand(strid);
            dset = new DataSet();
            dane.Fill(dset, "tab");
            for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
            {
                DataRow dr = dta.NewRow();
                int tpye = Convert.ToInt32(dset.Tables[0].Rows[i]["yx_tpye"].ToString());
                int wn = Convert.ToInt32(dset.Tables[0].Rows[i]["yx_id"].ToString());
                if (tpye == 1)
                {
                    dr["yx_id"] = dset.Tables[0].Rows[i]["yx_id"].ToString();
                    dr["yx_name"] = dset.Tables[0].Rows[i]["yx_name"].ToString();
                    dta.Rows.Add(dr);
                    DataRow drw;
                    // Children of entry wn. The yx_bigid condition keeps the lookup inside this
                    // label.
                    string strid1 = "select yx_id,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_paretid='" + wn + "' and yx_bigid='" + b + "'";
                    SqlDataAdapter dane1 = new SqlDataAdapter(strid1, sqlname.con);
                    SqlCommand comd1 = new SqlCommand(strid1);
                    DataSet dset1 = new DataSet();
                    dane1.Fill(dset1, "tab");
                    for (int j = 0; j < dset1.Tables[0].Rows.Count; j++)
                    {
                        drw = dta.NewRow();
                        drw["yx_id"] = dset1.Tables[0].Rows[j]["yx_id"].ToString();
                        // Children are marked by the ├ prefix: a child named Red shows as ├Red
                        // directly under its parent row.
                        drw["yx_name"] = "├" + dset1.Tables[0].Rows[j]["yx_name"].ToString();
                        dta.Rows.Add(drw);
                    }
                }
                if (tpye == 0)
                {
                    dr["yx_id"] = dset.Tables[0].Rows[i]["yx_id"].ToString();
                    dr["yx_name"] = dset.Tables[0].Rows[i]["yx_name"].ToString();
                    dta.Rows.Add(dr);
      
                
                }

            }

            DataG.DataSource = dta;//预将DataTable绑定到DataGrid上
            DataG.DataBind();//树立连接
        }

    }

    /// <summary>
    /// Writes a script that opens the entry editor in a new window, passing the row's yx_id from
    /// the first cell as upnum.
    /// </summary>
    protected void DataG_EditCommand(object source, DataGridCommandEventArgs e)
    {
        int TxID = Convert.ToInt32(e.Item.Cells[0].Text.ToString());//传ID
        Response.Write("<script>window.open('yx_labeupdat.aspx?upnum=" + TxID + "','_blank')</script>");
    }

    /// <summary>
    /// The DataGrid only shows the new page once its data source is bound again, so bind follows
    /// the index change.
    /// </summary>
    protected void DataG_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
    {
        DataG.CurrentPageIndex = e.NewPageIndex;
        currentIndex = DataG.CurrentPageIndex;
        Session["currentIndexs"] = currentIndex;
        this.bind();
    }
    /// <summary>
    /// Deletes one grid row. A top-level entry takes its children with it, while a child row is
    /// removed alone. The grid is then rebound.
    /// </summary>
    protected void DataG_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
        // When the only row on the last page is deleted, that page disappears. From index 2 with
        // PageCount 3 the grid moves to index 1. From index 1, the check 0 >= 1 fails and the else
        // branch sets 0.
        if (DataG.CurrentPageIndex == DataG.PageCount - 1 && DataG.Items.Count == 1)
        {
            if (DataG.CurrentPageIndex - 1 >= 1)
            {
                DataG.CurrentPageIndex = DataG.CurrentPageIndex - 1;
            }
            else
            {
                DataG.CurrentPageIndex = 0;
            }
        }
        YX_sql sql = new YX_sql();

        try
        {
            string sql2 = null;
            int TxID = Convert.ToInt32(e.Item.Cells[0].Text.ToString());//重新定位
            sql2 = "select yx_id,yx_paretid from yx_labeviwe where yx_id='" + TxID + "'";
            SqlDataAdapter da2 = new SqlDataAdapter(sql2, sql.con);
            SqlCommand com = new SqlCommand(sql2);
            DataSet ds = new DataSet();
            da2.Fill(ds, "tab");

            // yx_paretid 0 marks a top-level entry. If the id is not found, Rows[0] throws and the
            // failure alert is shown.
            if (Convert.ToInt32(ds.Tables[0].Rows[0]["yx_paretid"].ToString()) == 0)//定位完判断是不是父标签
            {
                int b = Convert.ToInt32(ds.Tables[0].Rows[0]["yx_id"].ToString());



                //利用临时ID删除这条生成的标签

                sql2 = "select yx_id from yx_labeviwe where yx_paretid='" + b + "'";
                SqlDataAdapter da3 = new SqlDataAdapter(sql2, sql.con);
                SqlCommand com3 = new SqlCommand(sql2);
                DataSet ds3 = new DataSet();
                da3.Fill(ds3, "tab");

                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    // Runs once per child found. The first pass removes all children of b, and
                    // later passes match nothing.
                    sql2 = "delete yx_labeviwe where yx_paretid='" + b + "'";
                    sql.YX_ExecSql(sql2);
                }
                sql2 = "delete yx_labeviwe where yx_id='" + TxID + "'";
                sql.YX_ExecSql(sql2);

            }
            else
            {
                sql2 = "delete  from yx_labeviwe where yx_id='" + TxID + "'";
                sql.YX_ExecSql(sql2);
            }
            sql.Close();

        }
        catch (Exception tv)
        {
            Response.Write("<script language=javascript>alert('操作失败');</script>");
            return;
        }
        Response.Write("<script language=javascript>alert('操作成功');</script>");
        // Only reached on success; rebinding makes the deleted rows disappear from the grid.
        bind();
    }
    /// <summary>
    /// Routes the Delete command to the delete handler and stores the clicked row's first-cell id
    /// in Session["yx_id"] for the edit command. Any exception text is written into the page.
    /// </summary>
    protected void DataG_ItemCommand(object source, DataGridCommandEventArgs e)
    {
        try
        {
            if (e.CommandName == "Delete")
            {
                this.DataG_DeleteCommand(source, e);
            }
            if (e.CommandName == "编辑")
            {
                Session["yx_id"] = e.Item.Cells[0].Text;
            }
        }
        catch (Exception tc)
        {
            Response.Write(tc.Message.ToString());
        }
    }
    /// <summary>
    /// Only data rows, alternating rows and the edit row reach the control lookup. Header, footer,
    /// pager, separator and selected rows return early.
    /// </summary>
    protected void DataG_ItemCreated(object sender, DataGridItemEventArgs e)
    {
        switch (e.Item.ItemType)
        {
            case ListItemType.Item:
                break;
            case ListItemType.AlternatingItem:
                break;
            case ListItemType.SelectedItem:
                return;
            case ListItemType.EditItem:
                break;
            default:
                return;
        } LinkButton lb_del; LinkButton lb_edit;
        lb_del = (LinkButton)e.Item.FindControl("Delete");
        lb_edit = (LinkButton)e.Item.FindControl("编辑");

    }
}
