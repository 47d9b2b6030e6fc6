using System.Web.UI.WebControls;

public partial class Admin_QQ_YX_MSN
{
    protected GridView GridView1;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected TextBox TextBox3;
}
