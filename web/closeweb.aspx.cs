/*
 * Reads yx_webname and yx_jackclose from one yx_webinfo row into the webname and webclose fields
 * when the page loads.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;

public partial class closeweb : System.Web.UI.Page
{
    private YX_sql Exsql = new YX_sql();
    public string webname = "";
    public string webclose = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without an order by clause, top 1 returns whichever row SQL Server yields first if the
        // table holds several.
        string strsql = "select top 1 yx_webname,yx_jackclose from yx_webinfo";
        System.Data.SqlClient.SqlDataReader dr = Exsql.Re_dr(strsql);
        // When yx_webinfo has no rows, both fields keep their empty-string defaults and the reader
        // is still closed below.
        if (dr.Read())
        {
            webname = dr["yx_webname"].ToString();
            webclose = dr["yx_jackclose"].ToString();
        }
        dr.Close();
    }
}
