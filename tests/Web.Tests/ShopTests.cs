using System.Net.Http;
using Xunit;

[Collection("site")]
public class ShopTests
{
    [Fact]
    public void S16ShopProfileAndCreditReport()
    {
        var b = new Browser();
        b.Get("showShop.aspx?uin=seller");
        // The seller's shop shows its name, categories, friend shop, stock text and a credit link
        // at 50%.
        foreach (var s in new[] { "数码小店", "手机(", "朋友的杂货铺", "有货，欢迎选购", "creditrate.aspx?userid=1\">50%" }) Assert.Contains(s, b.Html);
        Assert.Contains("creditrate.aspx?userid=1\">50%", b.Get("infouser.aspx?uin=seller"));
        // The filtered list shows one review and not the other, while the rate stays at 50%.
        b.Get("creditrate.aspx?userid=1&action=3&cerdit=30");
        Assert.Contains("好评率:<span class=font_orange>50%", b.Html);
        Assert.Contains("耳机坏了", b.Html);
        Assert.DoesNotContain("手机很好", b.Html);
        // Posting the same page back keeps the rate.
        Assert.Contains("好评率:<span class=font_orange>50%", b.PostBack("creditrate.aspx?userid=1&action=3&cerdit=30", null));
        // Collecting a shop needs a login.
        Assert.Contains("你还没有登陆", b.Get("showShop.aspx?uin=seller&Action=CollOk&ShopId=1&Shopname=数码小店"));
    }

    [Fact]
    public void S16MemberGetsTheMessageFormAndTheSellerReplies()
    {
        var m = new Browser();
        var name = Member.SignUp(m);
        Member.LogIn(m, name, Member.Password);
        Assert.Contains("src='include/Image.aspx'", m.Get("showShop.aspx?uin=seller"));
        // The member's id from the cookie goes into the maiid field.
        var me = m.Cookie("YXShopUser", "CH_userid");
        (string, string)[] Message(string code) => new[] { ("leavemsgarea", "有货吗"), ("verifycode", code), ("sellid", "1"), ("maiid", me), ("shopid", "1") };
        var code = AdminTests.Captcha(m, "include/Image.aspx");
        // A wrong code is refused before the message is saved.
        Assert.Contains("验证码不正确", m.Post("showShop.aspx?uin=seller&Action=Save", Message("x")));
        Assert.Contains("留言成功", m.Post("showShop.aspx?uin=seller&Action=Save", Message(code)));
        Assert.Contains("有货吗", m.Get("showShop.aspx?uin=seller"));
        m.Get("Default.aspx?Flag=LoginOut");
        // After logout even a freshly read code cannot post a message.
        Assert.Contains("你还没有登陆", m.Post("showShop.aspx?uin=seller&Action=Save", Message(AdminTests.Captcha(m, "include/Image.aspx"))));
        Assert.DoesNotContain("留言成功", m.Html);
        var s = new Browser();
        Member.LogIn(s, "seller", "seller888");
        Assert.Contains("包邮吗？", s.Get("YX_ShopVotere.aspx?proid=1&voteid=15"));
        Assert.Contains("回复成功", s.Post("YX_ShopVotere.aspx?Action=OK", ("proid", "1"), ("voteid", "15"), ("replycontent", "<b>包邮到家</b>")));
        // The reply's markup is shown escaped on the shop page.
        Assert.Contains("&lt;b&gt;包邮到家", s.Get("showShop.aspx?uin=seller"));
    }

    [Fact]
    public void S16UnknownShopShowsTheErrorPage() => Assert.Contains("店铺不存在", new Browser().Get("showShop.aspx?uin=nobody"));

    [Fact]
    public void S5ShopSearchCountsTheShopsItFinds()
    {
        var html = new Browser().Get("shop_search.aspx?keyword=数码&keywordtype=1&address=");
        Assert.Contains("总共找到<font size=4 color='red'>1</font>", html);
        Assert.DoesNotContain("朋友的杂货铺", html);
        html = new Browser().Get("shop_search.aspx?keywordtype=1&address=北京市&shoptype=数码产品");
        Assert.Contains("总共找到<font size=4 color='red'>1</font>", html);
        Assert.Contains("数码小店", html);
    }

    [Fact]
    public void M18ShopReachedByItsHostName()
    {
        var get = new HttpRequestMessage(HttpMethod.Get, Site.Url + "DNS.aspx");
        // The Host header names the shop while the request still goes to the local address.
        // DNS.aspx must frame that shop's page.
        get.Headers.Host = "seller.localhost:8080";
        Assert.Contains("<frame src=\"" + Site.Url + "showShop.aspx?uin=seller\">", new HttpClient().Send(get).Content.ReadAsStringAsync().Result);
        Assert.Contains("showshop.aspx?uin=seller", new Browser().Get("vipuser/YX_SecondArea.aspx?username=seller"));
        // no such shop: back to the address of the site's first request (the start's probe), kept by Application_Start
        Assert.Contains("频道管理", new Browser().Get("vipuser/YX_SecondArea.aspx?username=nobody"));
    }
}
