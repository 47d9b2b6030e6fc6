/*
 * Freezes or unfreezes an administrator using query values. YX_Stat 0 sets YX_Manage.YX_Stat to 1,
 * and any other value sets it to 0, for the row whose id is YX_MID. The change is then followed by
 * a transfer to YX_SystemMaster.aspx. Id 1 is refused with an alert before any update.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;

public partial class Admin_YX_Setstat : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        string Exstr = null;
        String YX_MID = Request.QueryString["YX_MID"];
        // Convert.ToInt16 turns a missing value into 0, so a request without YX_MID does not
        // trigger this refusal.
        if (System.Convert.ToInt16(YX_MID) == 1)
        {
            Response.Write("<script>alert('超级管理员不能冻结');history.back()</script>");
            Response.End();
        }
        String YX_Stat = Request.QueryString["YX_Stat"];
        DrabeTra.DrabeTra_fc.RteNum(YX_Stat);
        DrabeTra.DrabeTra_fc.RteNum(YX_MID);
        Exsql.Open();
        //冻结,解冻
        if (System.Convert.ToInt16(YX_Stat) == 0) Exstr = "update YX_Manage set YX_Stat=1 where YX_ID=" + System.Convert.ToInt16(YX_MID);
        else Exstr = "update YX_Manage set YX_Stat=0 where YX_ID=" + System.Convert.ToInt16(YX_MID);

        
       
        DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
        try
        {
            db.YX_ExecSql(Exstr);
            Server.Transfer("YX_SystemMaster.aspx", false);
        }
        catch (Exception ex)
        { }
        finally
        {
            // The finally block closes Exsql whether the update and transfer succeed or throw.
            Exsql.Close();
        }
       
    }
}
