/*
 * Builds a news category drop-down from YX_NewsClass, led by a value-0 "all news" option. The row
 * matching SelectID is preselected, and child rows are indented by depth. The host sets SelectID
 * and NOSet before ss, which opens and closes its own YX_sql connection.
 */
using System;
using DrabeTra;
using System.Data.SqlClient;
public partial class Admin_NewsClass : System.Web.UI.UserControl
{

    private int YX_ID;
    /// <summary>
    /// A value of 1 renders the select disabled; any other value leaves it enabled.
    /// </summary>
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
        // Rows come grouped by root and then by order id, so each child follows its tree in stored
        // order.
        string Exstr = "select * from YX_NewsClass order by YX_RootID,YX_OrderID ";
        SqlCommand Execom = new SqlCommand(Exstr, Exsql.con);
        SqlDataReader Exread = Execom.ExecuteReader();
        string rcomm = "";
        //检查在没有打开修改属性时是否禁用控件
        if (YX_Sel == 1)
            rcomm = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;所有新闻&nbsp;&nbsp;</option>";
        else
            rcomm = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;所有新闻&nbsp;&nbsp;</option>";

        while (Exread.Read())
        {
            string s = null;
            // With SelectID left at 0, no database row matches and nothing is preselected. Ids
            // above 32767 make Convert.ToInt16 throw.
            if (YX_ID == System.Convert.ToInt16(Exread["YX_ID"]))
                rcomm += "<option value=" + Exread["YX_ID"] + " selected=selected>";
            else
                rcomm += "<option value=" + Exread["YX_ID"] + ">";
            if (System.Convert.ToInt16(Exread["YX_ParentID"]) == 0)
            {
                rcomm = rcomm + "&nbsp;" + Exread["YX_ClassName"].ToString();
            }
            else
            {
                // Example: depth 3 runs the loop three times and gives six &nbsp; before ├. Zero
                // or a negative depth gives none.
                int depth = System.Convert.ToInt16(Exread["YX_DePath"]);
                for (int i = 0; i < depth; i++)
                {
                    s += "&nbsp;&nbsp;";
                }
                rcomm = rcomm + s + "├" + Exread["YX_ClassName"].ToString();
            }

            rcomm += "</option>";
        }
        Exread.Close();
        Exsql.Close();

        rcomm += "</select>";
        return rcomm;
    }
}
