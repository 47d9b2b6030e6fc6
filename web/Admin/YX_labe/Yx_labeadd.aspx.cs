/*
 * Lets an administrator add labels to yx_labewrite and attributes to yx_labeviwe. It also keeps
 * DropDownList1 filled with each label and its yx_tpye=1 top-level attributes. chax rebuilds that
 * list on first load and after inserts. DropDownList1_SelectedIndexChanged records the chosen node
 * in Session keys select, yx_id and yx_bigid, and Button2_Click reads them to decide where a new
 * attribute goes. Choosing a label sets only yx_id, so the attribute is stored under the label
 * with parent 0; choosing a ├ entry sets both keys, so it is stored under that entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
public partial class YX_labe_Yx_labeadd : System.Web.UI.Page
{
    /// <summary>
    /// Runs only on the first request; both branches end in chax, which clears the list itself
    /// before refilling it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            CheckBox2.Visible = true;
           
            if (DropDownList1.Items.Count > 0)
            {
                DropDownList1.Items.Clear();
                chax();
            }
            else {
                chax();
            }
            
        }
      
    }

    /// <summary>
    /// Doubles each single quote so text stays inside a quoted SQL literal, e.g. O'Brien becomes
    /// O''Brien; null becomes the empty string.
    /// </summary>
    private static string SqlText(string s)
    {
        return (s ?? "").Replace("'", "''");
    }

    /// <summary>
    /// Adds a label from the Name and value boxes after a duplicate search, and stops with an alert
    /// if any row clashes.
    /// </summary>
    protected void Button1_Click2(object sender, EventArgs e)
    {
        string yx_name = Name.Text.Trim().ToString();
        string yx_value = value.Text.Trim().ToString();
        DrabeTra.YX_sql sql_conn = new DrabeTra.YX_sql();

        // The or makes a clash on either column block the insert, e.g. a new name paired with an
        // existing value is still refused.
        string strSql = "Select * From yx_labewrite Where  yx_name='" + SqlText(yx_name) + "'or yx_value='" + SqlText(yx_value) + "'";
       SqlDataReader sqlreader= sql_conn.Re_dr(strSql);
       string tname;
       string tvalue; 
       while (sqlreader.Read())
       {
           tname = null;
           tvalue = null;
           tname = sqlreader["yx_name"].ToString();
           tvalue = sqlreader["yx_value"].ToString();
           // Values read from the reader are never null, so any matching row triggers the alert
           // and return.
           if (tname!=null || tvalue!=null) {
               Response.Write("<script language=javascript>alert('标签名也存在');</script>");
           sqlreader.Close();
           return;
           }
       }
       sqlreader.Close();
       try
       {
           // CheckBox1 chooses yx_type: checked stores 1 and unchecked stores 2.
           if (CheckBox1.Checked == true)
           {
               strSql = "insert into yx_labewrite(yx_name,yx_type,yx_value) values('" + SqlText(yx_name) + "',1,'" + SqlText(yx_value) + "')";
               sql_conn.Executesql(strSql);
               sql_conn.Close();
           }
           else
           {
               strSql = "insert into yx_labewrite(yx_name,yx_type,yx_value) values('" + SqlText(yx_name) + "',2,'" + SqlText(yx_value) + "')";
               sql_conn.Executesql(strSql);
               sql_conn.Close();

           }
           // Reached only if Executesql did not throw; any exception from the insert shows the
           // failure alert instead.
           Response.Write("<script language=javascript>alert('操作成功');</script>");
       }
       catch (Exception)
       {
           Response.Write("<script language=javascript>alert('操作失败');</script>");
       }

        // The list is rebuilt only when it already has items, so the new label shows in the
        // drop-down on this response.
        if (DropDownList1.Items.Count>0)
        {
            sql_conn.Open();
            DropDownList1.Items.Clear();
            chax();
        }
        sqlreader.Close();
       
    }
    /// <summary>
    /// Adds an attribute from TextBox1 and TextBox2 under the node saved in Session; with no yx_id
    /// in Session neither branch runs and nothing is stored.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        string strs;
        string tname = TextBox1.Text.Trim().ToString();
        string tvalue = TextBox2.Text.Trim().ToString();

        DrabeTra.YX_sql sql_conn = new DrabeTra.YX_sql();

        if (Session["yx_id"] != null && Session["yx_bigid"] != null)
        {
            // Under an attribute, a duplicate must match parent, label, name and value together,
            // so the same name with a different value is accepted.
            strs = "select yx_name,yx_value from yx_labeviwe where yx_bigid='" + Session["yx_bigid"] + "'and yx_paretid='" + Session["yx_id"] + "'and yx_name='" + SqlText(tname) + "'and yx_value='" + SqlText(tvalue) + "'";
            SqlDataAdapter sql_adp = new SqlDataAdapter(strs, sql_conn.con);
            DataSet sds = new DataSet();
            sql_adp.Fill(sds, "tab");
            DataTable tabl = sds.Tables[0];

                if (tabl.Rows.Count == 0)
                {
                    // Child attributes get yx_tpye 0, and chax lists only yx_tpye=1 top-level
                    // rows, so they never appear in the drop-down.
                    strs = "insert into yx_labeviwe(yx_bigid,yx_paretid,yx_name,yx_value,yx_tpye) values('" + Session["yx_bigid"] + "','" + Session["yx_id"] + "','" + SqlText(tname) + "','" + SqlText(tvalue) + "','"+0+"')";

                    sql_conn.Executesql(strs);
                    sql_conn.Close();
                    Response.Write("<script language=javascript>alert('操作成功');</script>");
                    chax();
                }
                else
                {
                    Response.Write("<script language=javascript>alert('已经有此属性');</script>");
                    return;
                }

            
        }
        else if (Session["yx_id"] != null && Session["yx_bigid"] == null )
        {
            // Under a label only the name is compared, with parent 0, so a repeated name is
            // refused whatever its value.
            strs = "select yx_name,yx_value from yx_labeviwe where yx_bigid='" + Session["yx_id"] + "'and yx_paretid='"+0+"' and yx_name='" + SqlText(tname) + "'";
            SqlDataAdapter sql_adp = new SqlDataAdapter(strs, sql_conn.con);
            DataSet sds = new DataSet();
            sql_adp.Fill(sds, "tab");
            DataTable tabl = sds.Tables[0];

                if (tabl.Rows.Count == 0)
                {
                    // CheckBox2 checked stores yx_tpye 0 and unchecked stores 1; only type 1
                    // entries become ├ items that can later take children.
                    if (CheckBox2.Checked == true)
                    {
                        strs = "insert into yx_labeviwe(yx_bigid,yx_paretid,yx_name,yx_value,yx_tpye) values('" + Session["yx_id"] + "','" + 0 + "','" + SqlText(tname) + "','" + SqlText(tvalue) + "','"+0+"')";

                        sql_conn.Executesql(strs);
                        sql_conn.Close();
                        Response.Write("<script language=javascript>alert('操作成功');</script>");
                        chax();



                    }
                    else
                    {
                        strs = "insert into yx_labeviwe(yx_bigid,yx_paretid,yx_name,yx_value,yx_tpye) values('" + Session["yx_id"] + "','" + 0 + "','" + SqlText(tname) + "','" + SqlText(tvalue) + "','" + 1 + "')";

                        sql_conn.Executesql(strs);
                        sql_conn.Close();
                        Response.Write("<script language=javascript>alert('操作成功');</script>");
                        chax();
                    }
                    
                }
                else
                {
                    Response.Write("<script language=javascript>alert('已经有此属性');</script>");
                    return;
                }
            // Sets the selected item's text to that of the item at the index saved in
            // Session["select"].
            DropDownList1.SelectedItem.Text = DropDownList1.Items[Convert.ToInt32(Session["select"])].ToString();
        }

    }
    /// <summary>
    /// Fills the list with a 请选择标签 prompt whose value is empty, then each label name followed by
    /// its attributes, each marked with ├ in text and value. With no labels the list stays empty,
    /// with no prompt.
    /// </summary>
    public void chax() {

        DrabeTra.YX_sql yx_sql = new DrabeTra.YX_sql();
        string strs = "select * from yx_labewrite";
        SqlDataAdapter sql_adp = new SqlDataAdapter(strs, yx_sql.con);
        DataSet sds = new DataSet();
        sql_adp.Fill(sds, "tab");
        DataTable tabl = sds.Tables[0];
        DropDownList1.Items.Clear();
        if (tabl.Rows.Count != 0)
        {
            ListItem dis = new ListItem("请选择标签", "");
            DropDownList1.Items.Add(dis);
            for (int i = 0; i < tabl.Rows.Count; i++)
            {

                // Column 1 is read as the name and column 0 as the id, so this depends on the
                // column order returned by select *.
                DropDownList1.Items.Add(tabl.Rows[i][1].ToString());
                int id = Convert.ToInt32(tabl.Rows[i][0].ToString());
                strs = "select * from yx_labeviwe where yx_bigid='" + id + "' and yx_tpye=1 and yx_paretid=0";
                // One reader is opened per label and closed before the next label is read.
                SqlDataReader sqlreader = yx_sql.Re_dr(strs);
                while (sqlreader.Read())
                {
                    ListItem ditem = new ListItem("├"+sqlreader["yx_name"].ToString(), "├"+sqlreader["yx_id"].ToString());
                    DropDownList1.Items.Add(ditem);
                }
                sqlreader.Close();
                   
                
            }
        }
        


    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        int bigid = 0;
       
        // Both Session keys are cleared first, so a prompt or empty choice leaves Button2_Click
        // with no target.
        Session["select"] = Convert.ToInt32(DropDownList1.SelectedIndex.ToString());
        Session["yx_id"] = null;
        Session["yx_bigid"] = null;
        DrabeTra.YX_sql sql_conn = new DrabeTra.YX_sql();
        string strs;
        string tname = DropDownList1.SelectedItem.ToString();
        if (tname == "" || DropDownList1.SelectedItem.ToString() == "请选择标签") { return; }
        // A leading ├ marks an attribute; its label is found by walking up to the nearest item
        // without the marker.
        if (tname.Substring(0,1)=="├")
        {
            string pitem=null;
            // Example: items [prompt, LabelA, ├x, ├y]; selecting index 3 checks ├y, then ├x, and
            // stops at LabelA. Index 0 is never checked.
            for ( int i= Convert.ToInt32(DropDownList1.SelectedIndex.ToString()); i>0;i-- )
            {
                pitem = DropDownList1.Items[i].ToString();
                if (pitem.Substring(0, 1) != "├")
                {
                     strs = "select * from yx_labewrite where yx_name='" + SqlText(pitem) + "'";
                       // The value YX_Execint returns for the label's row becomes bigid, which
                       // narrows the attribute lookup below.
                       bigid= sql_conn.YX_Execint(strs);
                       sql_conn.Close();
                       break;
                }
            }

            CheckBox2.Visible = true;
            // The marker is stripped before matching yx_name; if several rows share the name and
            // bigid, Rows[0] is used.
            tname = tname.ToString().Replace("├", "");

                strs = "select * from yx_labeviwe where yx_name='" + SqlText(tname) + "' and yx_bigid='" + bigid + "'";
                SqlDataAdapter sql_adp = new SqlDataAdapter(strs, sql_conn.con);
                DataSet sds = new DataSet();
                sql_adp.Fill(sds, "tab");
                DataTable tabl = sds.Tables[0];
                Session["yx_id"] = Convert.ToInt32(tabl.Rows[0]["yx_id"].ToString());
                Session["yx_bigid"] = Convert.ToInt32(tabl.Rows[0]["yx_bigid"].ToString());
                // Hidden here because CheckBox2's type choice is only read when adding under a
                // label.
                CheckBox2.Visible = false;
           
        }
        else
        {
            strs = "select * from yx_labewrite where yx_name='" + SqlText(tname) + "'";
            SqlDataAdapter sql_adp = new SqlDataAdapter(strs, sql_conn.con);
            DataSet sds = new DataSet();
            sql_adp.Fill(sds, "tab");
            DataTable tabl = sds.Tables[0];
            // Only yx_id is set for a label, which routes Button2_Click to its second branch.
            Session["yx_id"] = Convert.ToInt32(tabl.Rows[0]["yx_id"].ToString());
            CheckBox2.Visible = true;
        }
        
    }
}
