public partial class VipUser_bought_commodity
{
    protected VipUser_Top_vip top_vip1;
}
