using System.Web.UI.WebControls;

public partial class Admin_Admin_Btm
{
    protected Label Lab_time;
}
