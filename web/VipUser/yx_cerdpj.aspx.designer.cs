using System.Web.UI.WebControls;
using Standny.WebControls;

public partial class VipUser_yx_cerdpj
{
    protected VipUser_Top_vip top_vip1;
    protected Panel Panel1;
    protected Panel Panel2;
    protected Panel Panel3;
    protected Panel Panel4;
    protected DataGrid dg1;
    protected DataGrid DataGrid1;
    protected WebPager WebPager1;
    protected WebPager WebPager2;
    protected Label Label1;
    protected Label Label2;
    protected Label Label3;
    protected Label Label4;
}
