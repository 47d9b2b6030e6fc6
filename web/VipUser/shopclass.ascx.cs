/*
 * Renders a drop-down of the shop classes owned by a user, with one option marked selected. The
 * host sets userid and checkid before calling shopclasslist, which queries YX_SHOPClass for that
 * user and returns the select markup as a string. Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class VipUser_shopclass : System.Web.UI.UserControl
{

    /// <summary>
    /// Both fields stay 0 until the host sets them through userid and checkid.
    /// </summary>
    private int user_id;
    private int checkd;

    public int userid
    {
        set
        {
            this.user_id = value;
        }
        get
        {
            return this.user_id;
        }
    }

    public int checkid
    {
        set
        {
            this.checkd = value;
        }
        get
        {
            return this.checkd;
        }
    }

    YX_sql Ex_sql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {

        
    }
    public string shopclasslist()
    {
        string sql = "select * from YX_SHOPClass where yx_userid=" + user_id;
        SqlDataReader dr = Ex_sql.Re_dr(sql);
        // The leading option has value 0. When checkid matches no class id, no option is marked
        // selected and the browser shows this prompt.
        string str = "<select name=sShopClassid><option value=0>请选择分类</option>";
        while (dr.Read())
        {
            string che = "";
            // Example: checkid 5 with class rows 3 and 5 marks only option 5 as selected.
            if (checkid == Convert.ToInt32(dr["YX_SHOPClassid"]))
            {
                che = "selected";
            }
            str = str + "<option " + che + " value=" + dr["YX_SHOPClassid"] + ">" + dr["YX_SHOPName"] + "</option>";
        }
        str = str + "</select>";
        dr.Close();
        return str;
    }
}
