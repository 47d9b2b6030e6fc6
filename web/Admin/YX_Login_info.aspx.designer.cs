using System.Web.UI.WebControls;

public partial class Admin_YX_Login_info
{
    protected Label Label1;
    protected Label Label2;
    protected HyperLink start;
    protected HyperLink prev;
    protected HyperLink next;
    protected HyperLink max;
    protected DropDownList iPage;
    protected DataGrid dg1;
    protected Button Button1;
}
