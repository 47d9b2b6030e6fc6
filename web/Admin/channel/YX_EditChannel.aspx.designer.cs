using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Admin_channel_YX_EditChannel
{
    protected TextBox Channelname;
    protected HtmlInputText exc;
    protected HtmlInputText dir;
    protected HtmlInputText url;
    protected DropDownList DropDownList1;
}
