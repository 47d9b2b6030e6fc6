using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Admin_Link_tsmng
{
    protected Panel Panel1;
    protected Panel Panel2;
    protected DataGrid dg1;
    protected DataGrid dg2;
    protected Label Label1;
    protected Label Label2;
    protected HyperLink start;
    protected HyperLink prev;
    protected HyperLink next;
    protected HyperLink max;
    protected DropDownList iPage;
    protected DropDownList DropDownList1;
    protected TextBox sj;
    protected HtmlSelect sclass;
    protected TextBox sj1;
    protected HtmlSelect sclass1;
}
