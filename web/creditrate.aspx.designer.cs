using System.Web.UI.WebControls;

public partial class creditrate
{
    protected HiddenField HiddenField1;
    protected DataGrid DataG;
}
