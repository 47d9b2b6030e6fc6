/*
 * Builds HTML table rows in the public names field, showing each YX_Inves entry with its share of
 * all YX_OkNum counts as a percentage and a red bar. BindCount supplies the total first, then
 * BindData reads every entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
/// <summary>
/// votes 的摘要说明
/// </summary>
public partial class votes : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    public string names="";
    protected void Page_Load(object sender, EventArgs e)
    {
        BindData();
    }
    private void BindData()
    {
        int nums = BindCount();
        // A zero or NULL total becomes 1, so the divisions below cannot divide by zero.
        if (nums == 0)
        {
            nums = 1;
        }
        Exsql.Open();
        string sql = "SELECT * FROM YX_Inves";
        SqlCommand com = new SqlCommand(sql,Exsql.con);
        // CloseConnection closes the connection when the reader is closed.
        SqlDataReader dr = com.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
        while (dr.Read())
        {  
            // Integer arithmetic truncates: 30 out of 120 gives 3000/120 = 25%. The bar width is
            // that percentage times 10, here 250px.
            names+="<tr><td align=left width=220px><font style=font-size:14px>"+dr["YX_InvesName"].ToString()+"："+"("+Convert.ToInt32(dr["YX_OkNum"].ToString())*100/nums+"%)</font></td>";
           
            names+="<td bgcolor=#f5f7f7><table bgcolor=red align=left><tr><td width="+Convert.ToInt32(dr["YX_OkNum"].ToString())*100/nums*10+"px ></td></tr></table></td></tr>";
            names += "<tr><td height=20px></td></tr>";
        }
        dr.Close();
    }
 
    private int BindCount()
    {
        int num = 0;
        Exsql.Open();
        string sql = "SELECT SUM(YX_OkNum) AS nums FROM YX_Inves";
        SqlCommand com = new SqlCommand(sql,Exsql.con);
        SqlDataReader dr = com.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
        // SUM over no rows returns NULL, which leaves num at 0.
        if (dr.Read() && dr[0] != DBNull.Value)
        {
            num = Convert.ToInt32(dr[0].ToString());
        }
        dr.Close();
        return num;
    }
}
