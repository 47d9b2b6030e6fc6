using System.Web.UI.WebControls;
using Standny.WebControls;

public partial class VipUser_my_collect_list
{
    protected VipUser_Top_vip top_vip1;
    protected Panel p1;
    protected Panel p2;
    protected DataGrid dg1;
    protected DataGrid dg2;
    protected WebPager WebPager1;
    protected WebPager WebPager2;
}
