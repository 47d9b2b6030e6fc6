using DrabeTra;
using RALTAFEN.ProductPages;
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class VipUser_DelColl : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        
        if (Request.QueryString["id"] != null)
        {
            DelColl(Request.QueryString["id"].ToString());
        }
    }

    private void DelColl(string id)
    {
        try
        {
            // A failed open is only reported. The delete below still runs and its failure is
            // reported too.
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败!<br>" + ex.Message);
        }

        string sql;
        sql = "delete from YX_Collection where YX_ID=@id and YX_CollUser=@user";
        SqlCommand sqlcom = new SqlCommand(sql, Exsql.con);
        sqlcom.Parameters.AddWithValue("@id", id);
        // Only a collection row whose YX_CollUser equals the session's username is deleted.
        sqlcom.Parameters.AddWithValue("@user", Convert.ToString(Session["username"]));
        try
        {
            sqlcom.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            Response.Write("删除收藏时出错！<br>" + ex.Message);
        }
        Exsql.Close();
        // Returns to the linking page whether or not a row was deleted.
        Response.Redirect(Request.ServerVariables["HTTP_REFERER"]);
    }
}
