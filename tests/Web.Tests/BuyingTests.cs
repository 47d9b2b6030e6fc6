using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class BuyingTests
{
    readonly Site site;
    public BuyingTests(Site site) { this.site = site; }

    static (Browser, string) Buyer()
    {
        var b = new Browser();
        var name = Member.SignUp(b);
        Member.LogIn(b, name, Member.Password);
        return (b, name);
    }

    int Mails(string name) => Directory.GetFiles(site.MailDir).Count(f => File.ReadAllText(f).Contains("To: " + name + "@localhost"));

    static int Stock(Browser b, int id) => int.Parse(Regex.Match(b.Get("Basket.aspx?YX_ID=" + id), "最多可以购买(\\d+)个").Groups[1].Value);

    static string Field(string html, string name) => Regex.Match(html, "name=" + name + " value=(\\d+)").Groups[1].Value;

    [Fact]
    public void S13LogsInAndOut()
    {
        var b = new Browser();
        var name = Member.SignUp(b);
        Assert.Contains("注册成功", b.Html);
        Assert.Contains("帐号错误或密码错误", b.Post("login.aspx", ("Yx_vipName", name), ("Yx_vipPassword", "wrong")));
        Assert.Null(b.Cookie("YXShopUser"));
        Assert.Contains("action=login.aspx", b.Get("Yx_VipLogin.aspx"));
        Member.LogIn(b, name, Member.Password);
        Assert.Contains(name + " 您好", b.Get("Login_Stat.aspx"));
        b.PostBack("Login_Stat.aspx", "vipout");
        Assert.Null(b.Cookie("YXShopUser"));
    }

    [Fact]
    public void S7AddsToTheCartAndEditsIt()
    {
        var (b, _) = Buyer();
        Assert.Contains("Label2\">999<", b.Get("Comm_ShoppingCart.aspx?addItem=1"));
        Assert.Contains("易想耳机", b.Get("CartList.aspx?addItem=2"));
        Assert.Contains(">2997<", b.Post("CartList.aspx", ("Option", "Edits"), ("proID", "1"), ("count", "3")));
        Assert.DoesNotContain("易想耳机", b.Post("CartList.aspx", ("Option", "del"), ("PI", "2")));
    }

    [Fact]
    public void S8ChecksOutTheCart()
    {
        var (b, name) = Buyer();
        b.Get("CartList.aspx?addItem=1");
        b.Get("CartList.aspx?addItem=2");
        int stock = Stock(b, 1), mails = Mails(name);
        Assert.Contains("name=yhfs", b.Get("CartBasket.aspx"));
        Assert.Contains("订购成功", b.Post("CartBasket_Next.aspx", ("news", "0"), ("yx_userproname", "李四"), ("yx_userproaddress", "北京"),
            ("yx_yhdyf", "2"), ("yhfs", "2"), ("BuyerNoteInfo", "请尽快发货")));
        // It ends on the buyer's new orders, each linking to its own order page.
        var orders = b.Get(Regex.Match(b.Html, "location.href='([^']*)'").Groups[1].Value);
        var links = Regex.Matches(orders, "href='(Pay_state_info.aspx\\?orderid=\\d+&YX_proID=(\\d+))'");
        Assert.Equal(new[] { "2", "1" }, links.Select(l => l.Groups[2].Value));
        Assert.Contains("易想耳机", b.Get("VipUser/" + links[0].Groups[1].Value));
        Assert.Contains("易想手机", b.Get("VipUser/" + links[1].Groups[1].Value));
        Assert.Equal(stock - 1, Stock(b, 1));
        Assert.Equal(mails + 2, Mails(name));
        Assert.Contains("还没有商品", b.Get("CartList.aspx"));
        Assert.DoesNotContain("订购成功", b.Post("CartBasket_Next.aspx", ("news", "0"), ("yx_userproname", "李四"), ("yx_yhdyf", "1")));
    }

    [Fact]
    public void S9BuysNowAndShortStockIsRefused()
    {
        var (b, _) = Buyer();
        int stock = Stock(b, 1);
        (string, string)[] Order(int n) => new[] { ("yx_id", "1"), ("dwNum", n.ToString()), ("news", "0"), ("yx_userproname", "李四"), ("yx_yhdyf", "1") };
        Assert.Contains("当前只有" + stock + "件库存", b.Post("BasketNext.aspx", Order(stock + 1)));
        Assert.Contains("请输入正确的数量", b.Post("BasketNext.aspx", Order(0)));
        Assert.Contains("订购成功", b.Post("BasketNext.aspx", Order(1).Append(("checkd", "1")).Append(("yx_userproaddress", "北京<b>1</b>号")).ToArray()));
        Assert.Equal(stock - 1, Stock(b, 1));
        // The saved address shows as text, and only its owner's orders take it.
        var dz = Regex.Match(b.Get("CartBasket.aspx"), "name=dz value=(\\d+)>").Groups[1].Value;
        Assert.Contains("/;北京&lt;b&gt;1&lt;/b&gt;号;(", b.Html);
        var (other, _) = Buyer();
        Assert.Contains("订购成功", other.Post("BasketNext.aspx", ("yx_id", "1"), ("dwNum", "1"), ("news", "1"), ("dz", dz), ("yx_yhdyf", "1")));
        Assert.DoesNotContain("北京", other.Get("VipUser/Pay_state_info.aspx?orderid=" + Regex.Match(other.Html, "orderid=(\\d+)").Groups[1].Value + "&YX_proID=1"));
        Assert.Contains("易想手机", other.Html);
    }

    [Fact]
    public void S10BidsAndALowProxyBidIsRefused()
    {
        var (b, _) = Buyer();
        int price = int.Parse(Field(b.Get("Basket_cj.aspx?YX_ID=13"), "dq_price"));
        string Bid(int max) => b.Post("Basket_cjNext.aspx", ("yx_id", "13"), ("dq_price", price.ToString()), ("dl", "1"), ("dwPrice", max.ToString()), ("news", "0"), ("yx_yhdyf", "1"));
        Assert.Contains("代理价小于了当前的价格", Bid(price - 1));
        Assert.Contains("出价成功", Bid(price + 100));
        Assert.Equal((price + 110).ToString(), Field(b.Get("Basket_cj.aspx?YX_ID=13"), "dq_price"));
    }

    [Fact]
    public void S12GroupBuyAndOutOfStockRequests()
    {
        var b = new Browser();
        Assert.Contains("团购：易想手机", b.Get("TanGou.aspx?YX_MID=1"));
        Assert.Contains("<input type=hidden name=ID value=1>", b.Html);
        (string, string)[] Group(string n) => "info holp_price com_name lianxiren mail tel zip address beizhu".Split(' ').Select(f => (f, "x")).Append(("buy_num", n)).Append(("ID", "1")).ToArray();
        Assert.Contains("谢谢你订购", b.Post("TanGou.aspx?Flag=Save&YX_MID=1", Group("5")));
        Assert.DoesNotContain("谢谢你订购", b.Post("TanGou.aspx?Flag=Save&YX_MID=1", Group("many")));
        var wish = Enumerable.Range(1, 5).SelectMany(i => new[] { ("name" + i, "手机"), ("prodname" + i, "x") }).Concat(new[] { ("uid", "王"), ("tel", "1"), ("email", "e@x") });
        Assert.Contains("location.href='QueHuo.aspx'", b.Post("QueHuo.aspx?Flag=Save", wish.ToArray()));
    }
}
