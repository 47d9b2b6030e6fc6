/*
 * Adds one to YX_ViewNum for the YX_CmsArticle row whose YX_ID comes from the query string, then
 * releases the connection.
 */
using System;
using System.Web;
using System.Web.SessionState;

public partial class UpdateViewNews : System.Web.UI.Page
{
    string id = HttpContext.Current.Request.QueryString["YX_ID"];

    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.YX_sql yx_sql = new DrabeTra.YX_sql();
        yx_sql.Open();
        string strSql = "Update YX_CmsArticle set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt32(id);
        
        // Any exception from the update is swallowed, so Close and Dispose still run.
        try
        {
            yx_sql.YX_ExecSql(strSql);
        }
        catch 
        { }
        yx_sql.Close();
        yx_sql.Dispose();
    }
}
