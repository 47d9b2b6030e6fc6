/*
 * Builds a select of top-level parameter rows from YX_prosx for one class given by Classid, after
 * a value-0 option. The row matching SelectID is preselected, and the select is disabled when
 * NOSet is 1. ss opens and closes its own YX_sql connection, so the host must set Classid before
 * calling it.
 */
using System;
using DrabeTra;
using System.Data.SqlClient;
public partial class Admin_prosx_list : System.Web.UI.UserControl
{

    private int YX_ID;
    private int YX_Sel;
    private int C_id;
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    public int SelectID
    {
        set
        {
            this.YX_ID = value;
        }
    }
    public int NOSet
    {
        get
        {
            return this.YX_Sel;
        }
        set
        {
            this.YX_Sel = value;
        }
    }
    public int Classid
    {
        get
        {
            return this.C_id;
        }
        set
        {
            this.C_id = value;
        }
    }
    public string ss()
    {
        YX_sql Exsql = new YX_sql();
        Exsql.Open();
        // Classid is an int and is written into the query as digits. If it is left unset it is 0,
        // so rows with yx_Classid 0 are read. Only YX_parentid 0 rows are listed, so child
        // parameters never appear.
        string Exstr = "select * from YX_prosx where yx_Classid=" + C_id + " and YX_parentid=0";
        SqlCommand Execom = new SqlCommand(Exstr, Exsql.con);
        SqlDataReader Exread = Execom.ExecuteReader();
        string rcomm = "";
        //检查在没有打开修改属性时是否禁用控件
        if (YX_Sel == 1)
            rcomm = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为参数名称&nbsp;&nbsp;</option>";
        else
            rcomm = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;作为参数名称&nbsp;&nbsp;</option>";

        while (Exread.Read())
        {
            // With SelectID at 0, nothing is preselected unless a row has id 0. Ids above 32767
            // make Convert.ToInt16 throw.
            if (YX_ID == System.Convert.ToInt16(Exread["YX_ID"]))
                rcomm += "<option value=" + Exread["YX_ID"] + " selected=selected>";
            else
                rcomm += "<option value=" + Exread["YX_ID"] + ">";

            // Each option shows YX_name after one &nbsp;, with no depth padding, since every
            // listed row is top-level.
            rcomm = rcomm + "&nbsp;" + Exread["YX_name"].ToString();


            rcomm += "</option>";
        }
        Exread.Close();
        Exsql.Close();

        rcomm += "</select>";
        return rcomm;
    }
}
