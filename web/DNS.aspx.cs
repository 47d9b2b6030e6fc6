using PetShop.Model;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public class DNS : System.Web.UI.Page
{
    private DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected string qymcname = "";
    protected string Url = "";

    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string yx_sit = new DrabeTra.DrabeTra_CMS().Hope_SitUrl;

        string url = Request.ServerVariables["SERVER_NAME"].ToString();
        url = url.Replace("www.", "");
        string ss = url.Substring(0, url.IndexOf('.'));

        int shopok = 0;
        int rank = 0;
        int user = 0;

        string sq = "Select * from yx_shop where YX_SHOPuser='" + ss.Replace("'", "''") + "'";
        SqlDataReader dr = Exsql.Re_dr(sq);
        if (dr.Read())
        {
            qymcname = dr["YX_SHOPName"].ToString();
            user = Convert.ToInt32(dr["YX_SHOPUserID"].ToString());
        }
        else
        {
            dr.Close();
            // Redirect ends the response, so the lookup below does not run for an unknown shop.
            Response.Redirect(yx_sit + "default.aspx");
        }
        dr.Close();
        sq = "select YX_ShopOkDay,yx_userrank,yx_user from YX_UserInfo where yx_userid='" + user + "'";
        SqlDataReader dr2 = Exsql.Re_dr(sq);
        if (dr2.Read())
        {
            shopok = Convert.ToInt32(dr2["YX_ShopOkDay"]);
            rank = Convert.ToInt32(dr2["yx_userrank"]);
            string user1 = dr2["yx_user"].ToString();
        }
        else
        {
            dr2.Close();
            Response.Redirect(yx_sit + "/default.aspx");
        }
        dr2.Close();
        Exsql.Close();
        // The shop page is used only when YX_ShopOkDay is above 0 and the rank is 2. Otherwise the
        // site home is used.
        if (shopok > 0 && rank == 2)
        {
            Url = yx_sit + "showShop.aspx?uin=" + ss;
        }
        else
        {
            Url = yx_sit + "default.aspx";
        }
    }
}
