using System.Web.UI.WebControls;

public partial class Admin_channel_YX_AdminChannel
{
    protected DataGrid dg1;
}
