using System.Web.UI.WebControls;
using Standny.WebControls;

public partial class VipUser_yx_buyer
{
    protected VipUser_Top_vip top_vip1;
    protected DataGrid dg1;
    protected WebPager WebPager1;
}
