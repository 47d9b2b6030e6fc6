/*
 * Builds a product category select from YX_productClass that can preselect several ids at once.
 * SelectID takes a comma-separated id list, and each row whose YX_ID appears in it is marked
 * selected. When selectmore is 1 the result is a plain single select; any other value, including
 * the default 0, gives an eight-row multiple select 300px wide. NOSet 1 adds disabled, and no
 * value-0 option leads the list.
 */
using System;
using DrabeTra;
using System.Data.SqlClient;

public partial class Admin_pinpaiClass_list : System.Web.UI.UserControl
{


    /// <summary>
    /// Holds comma-separated ids such as "3,7,12"; an empty string means nothing is preselected.
    /// </summary>
    private string YX_ID = "";
    private int YX_Sel;
    private int YX_selectmore;
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    public string SelectID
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
    public int selectmore
    {
        get
        {
            return this.YX_selectmore;
        }
        set
        {
            this.YX_selectmore = value;
        }
    }
    public string ss()
    {
        YX_sql Exsql = new YX_sql();
        Exsql.Open();
        string Exstr = "select * from YX_productClass order by YX_RootID,YX_OrderID ";
        SqlCommand Execom = new SqlCommand(Exstr, Exsql.con);
        SqlDataReader Exread = Execom.ExecuteReader();
        //检查在没有打开修改属性时是否禁用控件
        string rcomm = "";
        // Note the direction: selectmore 1 gives the single-choice select, and every other value
        // gives the multiple one.
        if (YX_selectmore == 1)
        {
            if (YX_Sel == 1)
            {
                rcomm = "<select id=classroot name=classroot runat=server disabled >";
            }
            else
            {
                rcomm = "<select id=classroot name=classroot runat=server >";
            }
        }
        else
        {
            if (YX_Sel == 1)
            {
                rcomm = "<select size=8 style='width:300px' multiple id=classroot name=classroot runat=server disabled >";
            }
            else
            {
                rcomm = "<select size=8 style='width:300px' multiple id=classroot name=classroot runat=server >";
            }
        }
        while (Exread.Read())
        {
            string s = null;
            string[] z;
            char[] charArray = new char[] { ',' };
            z = YX_ID.Split(charArray);
            rcomm += "<option value=" + Exread["YX_ID"];
            // An empty SelectID skips matching, because Split would yield one empty piece that
            // Convert.ToInt32 cannot parse. Any empty piece, as in "3,,7", also throws.
            if (YX_ID != "")
            {
                // Example: with SelectID "3,7" and row YX_ID 7, the first piece does not match,
                // the second adds selected, and the break stops further checks for that row.
                foreach (string strValue_loopVariable in z)
                {
                    string strValue = strValue_loopVariable;
                    if (System.Convert.ToInt32(strValue) == System.Convert.ToInt32(Exread["YX_ID"]))
                    {
                        rcomm += "  selected=selected ";
                        break;
                    }
                }
            }
            rcomm += " >";
            if (System.Convert.ToInt16(Exread["YX_ParentID"]) == 0)
            {
                rcomm = rcomm + "&nbsp;" + Exread["YX_ClassName"].ToString();
            }
            else
            {
                int i = 0;
                // Child rows are padded with two &nbsp; per depth level before ├, just as in
                // Class_list.
                for (i = System.Convert.ToInt16(Exread["YX_DePath"]); i > 0; i--)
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
