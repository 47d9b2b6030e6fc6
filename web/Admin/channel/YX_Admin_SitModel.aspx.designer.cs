using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Admin_YX_SitModel_YX_channel_SitModel
{
    protected HyperLink HyperLink1;
    protected HyperLink HyperLink2;
    protected HiddenField HiddenField1;
    protected HiddenField HiddenField2;
    protected Panel Panel1;
    protected Panel Panel2;
    protected Panel Panel3;
    protected DataGrid dg1;
    protected TextBox YX_fcname;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected TextBox TextBox4;
    protected TextBox TextBox5;
    protected DropDownList DropDownList2;
    protected DropDownList DropDownList3;
    protected DropDownList DropDownList4;
    protected DropDownList DropDownList5;
    protected HtmlTextArea content1;
}
