using System;
using System.Data;
using System.Web;
using DrabeTra;

/// <summary>
/// The orders the member has bought (YX_OrderForm by the buyer's id, newest first) in the state start (YX_OrderStart), as
/// sold_commodity.aspx?start= lists a seller's; each links to its order's Pay_state_info page.
/// </summary>
public partial class VipUser_bought_commodity : System.Web.UI.Page
{
    public string OrderList()
    {
        DataTable dt = YX_sql.Table("select * from YX_OrderForm where YX_ReUserID=@p0 and YX_OrderStart=@p1 order by YX_ID desc", top_vip1.user_id, Convert.ToInt32(Request["start"]));
        string s = "<table border=0 cellpadding=0 cellspacing=0 width=100%><tr><td>订单号</td><td>商品名称</td><td>数量</td><td>总价</td><td>下单时间</td><td></td></tr>";
        foreach (DataRow dr in dt.Rows)
        {
            s += "<tr><td>" + HttpUtility.HtmlEncode(dr["YX_OrderFormID"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["YX_ProName"].ToString()) + "</td><td>" + dr["YX_SumCount"] + "</td><td>"
                + dr["YX_SumPrice"] + "</td><td>" + dr["YX_OrderDate"] + "</td><td><a href='Pay_state_info.aspx?orderid=" + dr["YX_ID"] + "&YX_proID=" + dr["YX_ProID"] + "'>查看</a></td></tr>";
        }
        s += "</table>";
        return s;
    }
}
