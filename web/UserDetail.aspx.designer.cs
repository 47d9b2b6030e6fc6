using System.Web.UI.WebControls;

public partial class UserDetail
{
    protected Panel Panel1;
    protected Label Label1;
    protected Label Label2;
    protected TextBox TextBox1;
    protected Button Button1;
    protected DataGrid dg1;
}
