/*
 * Guards an admin page in Page_Init, before the page's own load runs. With no adminlogin cookie it
 * shows a timeout message and ends the response. Otherwise it reads the permission list from the
 * cookie's yx_diction value and rejects the request when the entry for this page's column is "0".
 */
using System;
using DrabeTra;

public partial class Admin_YX_CheckLogin : System.Web.UI.UserControl
{

    /// <summary>
    /// The column number is 1-based: Power[Column-1] is checked, so the default of 1 checks the
    /// first entry.
    /// </summary>
    public int _Column
    {
        set
        {
            this.Column = value;
        }
    }



    private DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
    private int Column = 1;

    protected void Page_Init(object sender, EventArgs e)
    {
        try
        {
            if (Request.Cookies["adminlogin"] == null)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("登录超时，将跳转到登录!", db.System_Http() + "/admin/index.aspx");
                // Response.End raises ThreadAbortException, and the first catch rethrows it so it
                // is not turned into a redirect.
                Response.End();
            }

            if (Request.Cookies["adminlogin"] != null)
            {
                string s = Request.Cookies["adminlogin"]["yx_diction"];
                string[] Power = DrabeTra.DrabeTra_fc.ret_Power(s);
                int j = Column - 1; 
                if (Power[j] == "0")
                {
                    Response.Write("<script>alert('你没有权限查看，请联系管理员');history.go(-1);</script>");
                    Response.End();
                }
            }
           
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Any other error, such as a Column past the end of the permission list, sends the
            // user to the login page.
            Response.Redirect("~/Admin/index.aspx");
        }
    }
}
