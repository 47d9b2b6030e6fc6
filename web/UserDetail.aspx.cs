/*
 * Lets a user view, rename and delete their own rows in yx_mark, identified by the CH_userid value
 * in the cookie named by ProductCMS.GetCookieName(). On a first load, Page_Load reads the Flag
 * query value: "edit" reveals Panel1 and fills it with the chosen mark's class name and name, and
 * "Del" deletes that mark. On every load it then binds dg1 to all of the user's marks.
 * Button1_Click writes the edited name back, using the id kept in Label1.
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
using RALTAFEN.ProductPages;
public partial class UserDetail : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    String sql = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Panel1 is hidden on every request, postbacks included, and only the edit branch reveals
        // it.
        Panel1.Visible = false;
        String Flag = Request["Flag"];
        if (!IsPostBack)
        {
            if (Flag == "edit")
            {
                Panel1.Visible = true;
                // Label1 keeps the requested id across the postback so Button1_Click can parse it
                // again; a non-numeric id makes Convert.ToInt32 throw there.
                Label1.Text = Server.HtmlEncode(Request["YX_ID"]);
                int markId;
                // TryParse leaves markId at 0 for a missing or non-numeric id, so the lookup then
                // asks for id 0.
                int.TryParse(Request["YX_ID"], out markId);
                sql = "select m.yx_id,p.yx_classname,m.yx_classid,m.yx_name from yx_mark as m inner join yx_productclass as p on m.yx_classid=p.yx_id where m.yx_id=@yx_id and m.yx_userid=@yx_userid";
                SqlCommand cmd = new SqlCommand(sql, Exsql.con);
                cmd.Parameters.AddWithValue("@yx_id", markId);
                // Matching on the cookie's user id as well means another user's mark is neither
                // shown nor, below, deleted; if the cookie is absent the indexer returns null and
                // this line throws.
                cmd.Parameters.AddWithValue("@yx_userid", Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]));
                Exsql.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    Label2.Text = dr["yx_classname"].ToString();
                    TextBox1.Text = dr["yx_name"].ToString();
                }
                dr.Close();
                Exsql.Close();
            }
            else if (Flag == "Del")
            {
                int markId;
                int.TryParse(Request["YX_ID"], out markId);
                sql = "delete from yx_mark where yx_id=@yx_id and yx_userid=@yx_userid";
                SqlCommand cmd = new SqlCommand(sql, Exsql.con);
                cmd.Parameters.AddWithValue("@yx_id", markId);
                cmd.Parameters.AddWithValue("@yx_userid", Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]));
                Exsql.Open();
                cmd.ExecuteNonQuery();
                Exsql.Close();
            }

        }
        // The list is rebuilt after the edit or delete branches and on postbacks, so a deleted row
        // is already gone from dg1.
        sql = "select m.yx_id,p.yx_classname,m.yx_classid,m.yx_name from yx_mark as m inner join yx_productclass as p on m.yx_classid=p.yx_id where yx_userid=" + Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]) + "";
        bind(sql);
    }

    public void bind(string sql)
    {
        SqlDataAdapter myda = new SqlDataAdapter(sql, Exsql.con);
        DataSet mydt = new DataSet();
        myda.Fill(mydt);
        // With no rows, dg1 is not bound this time.
        if (mydt.Tables[0].Rows.Count != 0)
        {
            dg1.DataSource = mydt;
            dg1.DataBind();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        sql = "update YX_Mark set yx_name=@yx_name where yx_id=@yx_id and yx_userid=@yx_userid";
        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        cmd.Parameters.AddWithValue("@yx_name", this.TextBox1.Text.Trim().ToString());
        cmd.Parameters.AddWithValue("@yx_id", Convert.ToInt32(Label1.Text.Trim()));
        cmd.Parameters.AddWithValue("@yx_userid", Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]));
        Exsql.Open();
        cmd.ExecuteNonQuery();
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功", "Userpall.aspx");
    }
    public string Ret_stat(string name)
    {
        // Server.UrlEncode turns, for example, "a b" into "a+b".
        name = Server.UrlEncode(name);
        return name;
    }
   public string SetUrl()
    {
            // The result is whatever SolsaLio_DB.System_Title returns.
            SolsaLio_DB sys = new SolsaLio_DB();
        string url = sys.System_Title();
        return url;
    }
}
