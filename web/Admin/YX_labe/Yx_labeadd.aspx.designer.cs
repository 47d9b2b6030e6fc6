using System.Web.UI.WebControls;

public partial class YX_labe_Yx_labeadd
{
    protected TextBox Name;
    protected TextBox value;
    protected CheckBox CheckBox1;
    protected DropDownList DropDownList1;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected CheckBox CheckBox2;
}
