/*
 * Answers with the JavaScript statement document.write("n"), where n is the YX_ViewNum of the
 * YX_CMSArticle row named by YX_ID, so a page loading it as a script prints that count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public partial class showNewsViewnum : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
      
        YX_sql exsql = new YX_sql();
        string yx_id = Request["YX_ID"];
        int numbers = 0;
        // If YX_ID is missing or fails DrabeTra_fc.RteNum, n stays 0; otherwise the id is
        // converted to an int before it goes into the query.
        if (yx_id != null&&DrabeTra_fc.RteNum(yx_id))
        {
            string selcmd = "select YX_ViewNum from YX_CMSArticle where YX_ID=" + Convert.ToInt32(yx_id);
            numbers = exsql.YX_Execint(selcmd);
     
        }
        Response.Write("document.write(\"" + numbers.ToString() + "\")");

    }
}
