using System.Web.UI.WebControls;

public partial class Admin_Statistics_YX_Proview
{
    protected DataGrid dg1;
    protected Label Label1;
    protected Label Label2;
    protected HyperLink start;
    protected HyperLink prev;
    protected HyperLink next;
    protected HyperLink max;
    protected DropDownList iPage;
}
