using System.Web.UI.WebControls;

public partial class Admin_YX_Link
{
    protected Panel Panel1;
    protected Panel Panel2;
    protected DataGrid dg1;
    protected Label Label1;
    protected Label Label2;
    protected HyperLink start;
    protected HyperLink prev;
    protected HyperLink next;
    protected HyperLink max;
    protected DropDownList iPage;
    protected TextBox YX_fcname;
    protected TextBox imgUrl;
    protected TextBox YX_fcurl;
    protected RadioButton RadioButton1;
    protected RadioButton RadioButton2;
    protected CheckBox tj;
    protected HiddenField HiddenField1;
}
