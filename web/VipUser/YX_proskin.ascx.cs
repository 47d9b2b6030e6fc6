/*
 * Renders the skin choices in YX_proskin as radio buttons named SkinStyle, each valued with its
 * yx_id and labelled with yx_skinname. Page_Load does nothing, so the markup appears only where a
 * page calls proskin.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public partial class VipUser_YX_proskin : System.Web.UI.UserControl
{
    DrabeTra.YX_sql Ex_sql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    public string proskin()
    {
        string strInser = "select * from YX_proskin";
        SqlDataReader sqldr = Ex_sql.Re_dr(strInser);
        String returnStr = "";
        String DefaultStyle = "";

        while (sqldr.Read())
        {
            // A row whose yx_default is 1 gets the checked attribute; every other row gets an
            // empty one.
            if (Convert.ToInt32(sqldr["yx_default"]) == 1)
            {
                DefaultStyle = "checked";
            }
            else
            {
                DefaultStyle = "";
            }
            returnStr = returnStr + "<input name=SkinStyle type=radio value=" + sqldr["yx_id"] + " " + DefaultStyle + ">" + sqldr["yx_skinname"];
        }
        sqldr.Close();
        return returnStr;
    }
}
