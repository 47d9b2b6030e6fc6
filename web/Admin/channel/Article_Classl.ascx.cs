using System;
using DrabeTra;
using System.Data.SqlClient;

public partial class Admin_channel_Article_Classl : System.Web.UI.UserControl
{
    public string ss()
    {
        YX_sql Exsql = new YX_sql();
        Exsql.Open();
        string Exstr = "select * from YX_Article_CMSClass where YX_ChannelClass=@ChannelID order by YX_OrderID,YX_RootID";
        SqlCommand Execom = new SqlCommand(Exstr, Exsql.con);
        // A missing ChannelID converts to 0.
        Execom.Parameters.AddWithValue("@ChannelID", Convert.ToInt32(Request["ChannelID"]));
        SqlDataReader Exread = Execom.ExecuteReader();
        string rcomm = "<select id=classroot name=classroot><option value=0>&nbsp;&nbsp;选择分类&nbsp;&nbsp;</option>";
        while (Exread.Read())
        {
            // s starts null, and concatenation treats null as empty, so depth 0 adds no indent.
            string s = null;
            rcomm += "<option value=" + Exread["YX_ID"] + ">";
            int depth = System.Convert.ToInt16(Exread["YX_DePath"]);
            for (int i = 0; i < depth; i++)
            {
                s += "&nbsp;&nbsp;";
            }
            // Nested categories get the branch mark, and top-level ones get a space instead.
            rcomm = rcomm + s + (depth > 0 ? "├" : "&nbsp;") + Exread["YX_ClassName"].ToString();
            rcomm += "</option>";
        }
        Exread.Close();
        Exsql.Close();

        rcomm += "</select>";
        return rcomm;
    }
}
