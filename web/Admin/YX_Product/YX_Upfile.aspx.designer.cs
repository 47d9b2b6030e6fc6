using System.Web.UI.WebControls;

public partial class Admin_YX_Product_YX_Upfile
{
    protected FileUpload FileUpload1;
}
