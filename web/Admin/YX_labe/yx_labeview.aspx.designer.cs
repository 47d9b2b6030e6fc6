using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Admin_YX_labe_yx_labeview
{
    protected Panel Panel1;
    protected Panel Panel2;
    protected DataGrid dg1;
    protected DataGrid DataGrid1;
    protected HtmlSelect lclass;
    protected HtmlSelect sclass;
    protected TextBox sj;
}
