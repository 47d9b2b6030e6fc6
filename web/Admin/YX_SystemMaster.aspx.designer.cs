using System.Web.UI.WebControls;

public partial class Admin_YX_SystemMaster
{
    protected Repeater YX_Dlist;
}
