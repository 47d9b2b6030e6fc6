/*
 * On first load, lists every YX_Manage account in YX_Dlist; Ret_Condition turns a status code into
 * display text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DrabeTra;
public partial class Admin_YX_SystemMaster : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
          this.Page.Title = Application["http"].ToString();

        if (!this.Page.IsPostBack)
        {
            DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
            string strSQL = "select * from YX_Manage";
            DataSet Ds = db.Db_ds(strSQL, "YX_Manage");
            YX_Dlist.DataSource = Ds.Tables[0].DefaultView;
            YX_Dlist.DataBind();
        }
    }
    public string Ret_Condition(int i)
    {
        string strA;
        // A code of 0 reads as normal, and any other value reads as frozen.
        if (i == 0)
        {
            strA = "正常";
        }
        else
        {
            strA = "冻结";
        }
        return strA;
    }

}
