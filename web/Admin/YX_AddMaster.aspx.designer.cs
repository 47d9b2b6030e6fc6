using System.Web.UI.WebControls;

public partial class YX_AddMaster
{
    protected Panel P1;
    protected Panel P2;
    protected TextBox Tb1;
    protected TextBox tb2;
    protected TextBox tb3;
    protected TextBox YX_Manage;
    protected TextBox YX_Pwd;
}
