using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Orders of the seeded buyer (buyer/buyer888) with the seller: 11 by guarantee, 111 by ChinaBank, 112 completed; top-up T1.
[Collection("site")]
public class OrderTests
{
    static Browser As(string name, string password) { var b = new Browser(); Member.LogIn(b, name, password); return b; }
    /// <summary>
    /// Decoded value of the input named name. It expects name before value and gives "" when the
    /// input is missing.
    /// </summary>
    static string Field(string html, string name) => WebUtility.HtmlDecode(Regex.Match(html, "name=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
    /// <summary>
    /// Upper-case hex MD5 of the ASCII bytes. Non-ASCII characters become '?'.
    /// </summary>
    static string Md5(string text) => Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(text)));

    // What the gateway sends back for a signed form of Send.aspx, signed with key.
    static string GatewayResult(string url, string send, string key) => url + (url.Contains('?') ? "&" : "?") + "v_oid=" + Field(send, "v_oid") + "&v_pstatus=20&v_amount="
        + Field(send, "v_amount") + "&v_moneytype=CNY&v_md5str=" + Md5(Field(send, "v_oid") + "20" + Field(send, "v_amount") + "CNY" + key);

    /// <summary>
    /// The request signs amount, currency, oid, mid, url and key in that order. GatewayResult signs
    /// its reply in a different order.
    /// </summary>
    static void AssertSigned(string send, string key) => Assert.Equal(Md5(Field(send, "v_amount") + "CNY" + Field(send, "v_oid") + Field(send, "v_mid") + Field(send, "v_url") + key), Field(send, "v_md5info"));

    [Fact]
    public void M9BuyerAndSellerMoveAGuaranteedOrderToCompletion()
    {
        Browser buyer = As("buyer", "buyer888"), seller = As("seller", "seller888");
        const string page = "VipUser/Pay_state_info.aspx?orderid=11&YX_proID=11";
        Assert.Contains("falg=xiugai", buyer.Get(page));
        // An unknown order gives the parameter error.
        Assert.Contains("参数错误", buyer.Get("VipUser/Pay_state_info.aspx?orderid=999"));
        Assert.Contains("买家信息", seller.Get(page));
        // The buyer pays through the guarantee. After that the page waits for the seller to ship.
        Assert.Contains("通过官方担保支付成功", buyer.Get("VipUser/Pay_state_info.aspx?falg=xiugai&orderid=11"));
        Assert.Contains("请等待卖家发货", buyer.Get(page));
        Assert.Contains("name=\"ydfrm\"", seller.Get(page));
        // With fhsj later than dhsj the shipment is refused. The post below swaps them.
        Assert.DoesNotContain("发货成功", seller.Post(page + "&falg=send&usertype=1", ("fhsj", "2026-01-03"), ("dhsj", "2026-01-01"), ("ydgs", "顺丰"), ("lxfs", "110"), ("kddh", "SF000"), ("kdgsdh", ""), ("mjdh", ""), ("bz", "")));
        Assert.Contains("发货成功", seller.Post(page + "&falg=send&usertype=1", ("fhsj", "2026-01-01"), ("dhsj", "2026-01-03"), ("ydgs", "顺丰"), ("lxfs", "110"), ("kddh", "SF123"), ("kdgsdh", ""), ("mjdh", ""), ("bz", "<b>轻放")));
        Assert.Contains("SF123", buyer.Get(page));
        // The note's markup must come back escaped.
        Assert.Contains("value=\"&lt;b&gt;轻放\"", buyer.Html);
        Assert.Contains("确认成功", buyer.Get(page + "&falg=rel"));
        Assert.Contains("falg=end", buyer.Get(page));
        Assert.Contains("此笔交易已成功完成", buyer.Get(page + "&falg=end"));
        // Ending the trade a second time does not complete it again.
        Assert.DoesNotContain("此笔交易已成功完成", buyer.Get(page + "&falg=end"));
        Assert.Contains("√交易已完成", seller.Get(page));
    }

    [Fact]
    public void M10OrderIsPaidOnlineOnlyByACorrectlySignedGatewayResult()
    {
        var buyer = As("buyer", "buyer888");
        const string page = "VipUser/Pay_state_info.aspx?orderid=111&YX_proID=111";
        Assert.Contains("payonline/chinabank/Send.aspx?falg=user&v_oid=111", buyer.Get(page));
        var send = buyer.Get("payonline/chinabank/Send.aspx?falg=user&v_oid=111");
        // Order 111 is the seller's, so the form is signed with the seller's key.
        AssertSigned(send, "sellerkey");
        // A reply signed with the site key is refused and leaves the order unpaid.
        Assert.Contains(">error<", new Browser().Get(GatewayResult(Field(send, "v_url"), send, "sitekey")));
        Assert.DoesNotContain("√买家已付款", buyer.Get(page));
        Assert.Contains(">ok<", new Browser().Get(GatewayResult(Field(send, "v_url"), send, "sellerkey")));
        Assert.Contains("√买家已付款", buyer.Get(page));
    }

    [Fact]
    public void M11MemberTopsUpThroughTheGateway()
    {
        var buyer = As("buyer", "buyer888");
        // A top-up offers only the one gateway button.
        Assert.Contains("name=v_oid value=\"T1\"", buyer.Get("VipUser/YX_Worth.aspx?orderid=T1&money=50"));
        Assert.Contains("type=submit value='网银在线'", buyer.Html);
        Assert.DoesNotContain("支付宝", buyer.Html);
        var send = buyer.Post("payonline/chinabank/Send.aspx", ("v_oid", "T1"), ("v_amount", "50"));
        // Top-ups belong to the site, so they are signed with the site key.
        AssertSigned(send, "sitekey");
        // AutoReceive answers with the bare text ok.
        Assert.Equal("ok", new Browser().Get(GatewayResult("payonline/chinabank/AutoReceive.aspx", send, "sitekey")).Trim());
    }

    [Fact]
    public void M14BuyerAndSellerRateACompletedTrade()
    {
        Browser buyer = As("buyer", "buyer888"), seller = As("seller", "seller888");
        Assert.Contains("action=pj&orderid=112", buyer.Get("VipUser/yx_cerdpj.aspx"));
        Assert.Contains("Label1\">seller<", buyer.Get("VipUser/yx_cerdpj.aspx?action=pj&orderid=112"));
        Assert.Contains("评价成功", buyer.Post("VipUser/yx_cerdpj.aspx?action=Add", ("yx_orderid", "112"), ("YX_pjtype", "好评"), ("YX_sellcontent", "好")));
        Assert.DoesNotContain("orderid=112", buyer.Get("VipUser/yx_cerdpj.aspx"));
        Assert.Contains("action=Add2", seller.Get("VipUser/yx_cerdpj.aspx?action=pj2&orderid=112"));
        Assert.Contains("评价成功", seller.Post("VipUser/yx_cerdpj.aspx?action=Add2", ("yx_orderid", "112"), ("YX_pjtype", "好评"), ("YX_sellcontent", "好")));
        // Without YX_sellcontent the seller's rating is refused.
        Assert.Contains("参数错误", seller.Post("VipUser/yx_cerdpj.aspx?action=Add2", ("yx_orderid", "112"), ("YX_pjtype", "好评")));
    }

    [Fact]
    public void S11OrderFromTheCartShowsItsPaymentPage()
    {
        var b = new Browser();
        Member.LogIn(b, Member.SignUp(b), Member.Password);
        // An empty cart is refused before any address is asked for.
        Assert.Contains("请选择商品", b.Post("OrderOk.aspx?flag=Add", ("1_rid", "网银在线"), ("2_rid", "1")));
        b.Get("Comm_ShoppingCart.aspx?addItem=111");
        var confirm = b.Post("OrderOk.aspx?flag=Add", ("1_rid", "网银在线"), ("2_rid", "1"), ("shr", "李<b>四"), ("Post", "100000"), ("Email", "l@localhost"), ("Tel", "110"), ("addr", "北京"), ("BZ", ""));
        Assert.Contains("网银商品", confirm);
        // One item of product 111 gives a total of 120.
        Assert.Contains("合计：120<", confirm);
        var saved = b.Get("OrderOk.aspx?flag=SaveOrder");
        Assert.Contains("chinabank/Send.aspx?v_amount=120&v_oid=", saved);
        // v_amount is left empty on purpose. The page must take the amount from the saved order,
        // which the next line expects to be 120.
        var send = b.Get("payonline/chinabank/Send.aspx?v_amount=&v_oid=" + Regex.Match(saved, "v_amount=120&v_oid=(\\d+)").Groups[1].Value);
        Assert.Equal("120", Field(send, "v_amount"));
        AssertSigned(send, "sitekey");
        // Saving the order empties the cart.
        Assert.Contains("还没有商品", b.Get("CartList.aspx"));
        var id = Regex.Match(b.Get("VipUser/Yx_VipOder.aspx"), "Yx_OderSearch.aspx\\?type=1&id=(\\w+)").Groups[1].Value;
        Assert.Contains("收货人：李&lt;b&gt;四", b.Get("VipUser/Yx_OderSearch.aspx?type=1&id=" + id));
    }
}
