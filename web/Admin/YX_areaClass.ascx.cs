/*
 * Builds a drop-down named YX_parentid from the top-level rows of YX_area, after a value-0 option.
 * The row matching SelectID is preselected, and the select is disabled when NOSet is 1. The list
 * is flat, with no depth indentation. ss opens and closes its own YX_sql connection.
 */
using System;
using DrabeTra;
using System.Data.SqlClient;

public partial class Admin_YX_areaClass : System.Web.UI.UserControl
{
  
    private int YX_ID;
    private int YX_Sel;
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
    public string ss()
    {
        YX_sql Exsql = new YX_sql();
        Exsql.Open();
        // Only rows with YX_parentid 0 are read, so deeper areas never appear as choices.
        string Exstr = "select * from YX_area where YX_parentid=0 ";
        SqlCommand Execom = new SqlCommand(Exstr, Exsql.con);
        SqlDataReader Exread = Execom.ExecuteReader();
        string rcomm = "";
        //检查在没有打开修改属性时是否禁用控件
        if (YX_Sel == 1)
            rcomm = "<select id=YX_parentid name=YX_parentid runat=server disabled ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        else
            rcomm = "<select id=YX_parentid name=YX_parentid runat=server ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";

        while (Exread.Read())
        {
            // With SelectID left at 0, no row is marked unless a row has YX_ID 0. Ids above 32767
            // make the conversion throw.
            if (YX_ID == System.Convert.ToInt16(Exread["YX_ID"]))
                rcomm += "<option value=" + Exread["YX_ID"] + " selected=selected>";
            else
                rcomm += "<option value=" + Exread["YX_ID"] + ">";
          
                // Each option shows YX_areaname after a single &nbsp;.
                rcomm = rcomm + "&nbsp;" + Exread["YX_areaname"].ToString();
          

            rcomm += "</option>";
        }
        Exread.Close();
        Exsql.Close();

        rcomm += "</select>";
        return rcomm;
    }
}
