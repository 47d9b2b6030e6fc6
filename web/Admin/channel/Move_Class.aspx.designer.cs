using System.Web.UI.WebControls;

public partial class Admin_channel_Move_Class
{
    protected HiddenField HiddenField1;
}
