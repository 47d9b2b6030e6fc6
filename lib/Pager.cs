using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Standny.WebControls;

/// <summary>The member centre's list paging.</summary>
public class Pager
{
    /// <summary>Binds page pageIndex (from 1) of "select fields from table where where order by order [desc when sortType is 1]"
    /// to grid, and gives pager the count of rows. sort repeats order in every caller; fields "" means *.</summary>
    public static void Paging(DataGrid grid, WebPager pager, string table, string order, int sortType, string sort, string where, int pageSize, int pageIndex, string fields)
    {
        string from = " from " + table + (string.IsNullOrEmpty(where) ? "" : " where " + where);
        DataSet ds = new DataSet();
        using (SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["YXPath"]))
        {
            con.Open();
            pager.RecordCount = Convert.ToInt32(new SqlCommand("select count(*)" + from, con).ExecuteScalar());
            string sql = "select " + (string.IsNullOrEmpty(fields) ? "*" : fields) + from + " order by " + order + (sortType == 1 ? " desc" : "");
            new SqlDataAdapter(sql, con).Fill(ds, Math.Max(pageIndex - 1, 0) * pageSize, pageSize, "page");
        }
        grid.DataSource = ds.Tables["page"];
        grid.DataBind();
    }
}
