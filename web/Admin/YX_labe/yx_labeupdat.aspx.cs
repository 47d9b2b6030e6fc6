/*
 * Edits a single yx_labeviwe entry, opened from the edit grid with its yx_id in the upnum query
 * string. The first load copies the row's id, name, value and type into four text boxes. Button1
 * writes the boxes back, using the id in TextBox1 to pick the row, and reports success or failure
 * in an alert.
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

public class Admin_YX_labe_yx_labeupdat : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    protected global::Admin_YX_CheckLogin chk1;

    protected global::System.Web.UI.WebControls.Label Label1;
    
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    
    protected global::System.Web.UI.WebControls.Label Label2;
    
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    
    protected global::System.Web.UI.WebControls.Label Label3;
    
    protected global::System.Web.UI.WebControls.TextBox TextBox3;
    
    protected global::System.Web.UI.WebControls.Label Label4;
    
    protected global::System.Web.UI.WebControls.TextBox TextBox4;
    
    protected global::System.Web.UI.WebControls.Button Button1;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected global::Admin_Admin_Btm SolsaLio_btm1;
    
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
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only on first load, so a postback keeps the user's edits in the boxes instead of
        // reloading the stored row.
        if (!IsPostBack)
        {
            YX_sql sql = new YX_sql();
            // A missing upnum makes ToString throw and a non-numeric one makes Convert.ToInt32
            // throw. Rows[0] below also requires that a row with this id exists.
            int TxID = Convert.ToInt32(Request["upnum"].ToString());//通过传来的值获得id号 查询需要修改的标签
            string sql2 = "select yx_id,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_id='" + TxID + "'";
            SqlDataAdapter da = new SqlDataAdapter(sql2, sql.con);
            SqlCommand com = new SqlCommand(sql2);
            DataSet ds = new DataSet();
            da.Fill(ds, "tab");
            TextBox1.Text = ds.Tables[0].Rows[0]["yx_id"].ToString();//获得表中的数据显示出来
            TextBox2.Text = ds.Tables[0].Rows[0]["yx_name"].ToString();
            TextBox3.Text = ds.Tables[0].Rows[0]["yx_value"].ToString();
            TextBox4.Text = ds.Tables[0].Rows[0]["yx_tpye"].ToString();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {

            YX_sql sql = new YX_sql();
            sql.Open();
            // The id is read back from TextBox1, not from the query string. A non-numeric id
            // throws here and ends in the failure alert.
            int TxID = Convert.ToInt32(TextBox1.Text.Trim().ToString());//通过textbox的id号重新操作数据库，修改数据库数据
            string sql2;
            // The type is stored as the trimmed text typed in. Single quotes are doubled in every
            // text field so apostrophes stay inside their literals.
            sql2 = "update yx_labeviwe set yx_name = '" + TextBox2.Text.Trim().ToString().Replace("'", "''") + "', yx_value='" + TextBox3.Text.Trim().ToString().Replace("'", "''") + "',yx_tpye='" + TextBox4.Text.Trim().ToString().Replace("'", "''") + "' where yx_id='" + TxID + "' ";
            sql.YX_ExecSql(sql2);
            sql.Close();
            Response.Write("<script language=javascript>alert('操作成功');</script>");

        }
        catch (Exception tx)
        {
            Response.Write("<script language=javascript>alert('操作失败');</script>");
        }

    }
}
