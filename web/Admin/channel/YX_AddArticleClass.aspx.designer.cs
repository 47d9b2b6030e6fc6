using System.Web.UI.WebControls;

public partial class Admin_channel_YX_AddArticleClass
{
    protected Panel Panel1;
    protected Panel Panel2;
    protected TextBox TextBox1;
    protected DropDownList DropDownList1;
}
