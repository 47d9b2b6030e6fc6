using PetShop.Model;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Admin_Channel_YX_AddChannel
{
    protected Admin_YX_CheckLogin chk1;
    protected HtmlHead Head1;
    protected TextBox Channelname;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected HtmlInputText exc;
    protected HtmlInputText url;
    protected DropDownList DropDownList1;
    protected HtmlInputText dir;
    protected Button Button1;
    protected Panel Panel1;
    protected HtmlForm form1;
    protected Admin_Admin_Btm CHp;

    /// <summary>
    /// Typed shortcut to the application object, so page code can reach members declared in
    /// Global.asax without casting each time.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax) this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Typed view of the current user's profile; the cast assumes the site's profile provider
    /// produces ProfileCommon.
    /// </summary>
    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon) this.Context.Profile;
        }
    }
}
