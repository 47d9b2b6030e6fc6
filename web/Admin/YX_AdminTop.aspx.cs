/*
 * Code-behind for the admin top page. Page_Load does nothing, so the page is markup only.
 */
using System;
using System.Data.SqlClient;
public partial class Admin_YX_AdminTop : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
