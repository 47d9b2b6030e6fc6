using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// The storefront (issue 12): seed rows in yxshop.sql "-- seed: storefront" (poll options 12 and 121, buy request 12 of member qiugou).
[Collection("site")]
public class StorefrontTests
{
    /// <summary>
    /// A null name signs up a fresh member on this browser and logs in as them, so each test starts
    /// from its own account unless it names a seeded one such as seller.
    /// </summary>
    static Browser LoggedIn(string name = null, string password = Member.Password)
    {
        var b = new Browser();
        Member.LogIn(b, name ?? Member.SignUp(b), password);
        return b;
    }

    [Fact]
    public void S1HomePollAndLogout()
    {
        var b = new Browser();
        Assert.Contains("value=121>不满意", b.Get("Default.aspx"));
        // Option 121 is one of the seeded poll options, so after this vote its share on votes.aspx
        // can no longer be shown as 0%.
        Assert.Contains("感谢你的投票反馈", b.Post("Default.aspx", ("inves_radio", "121")));
        Assert.DoesNotContain("不满意：(0%)", b.Get("votes.aspx"));
        Assert.Contains("网站维护中", b.Get("closeweb.aspx"));
        b = LoggedIn("seller", "seller888");
        Assert.Contains("seller 您好", b.Get("Login_Stat.aspx"));
        b.Get("Default.aspx?Flag=LoginOut");
        // Logging out has to drop the YXShopUser cookie itself, not just redirect.
        Assert.Null(b.Cookie("YXShopUser"));
    }

    [Fact]
    public void S2BrowsesCatalogue()
    {
        var b = new Browser();
        Assert.Contains("<title>手机-商品列表-", b.Get("Productlist.aspx?ClassID=2"));
        Assert.Contains("易想耳机", b.Html);
        Assert.Contains("ClassID=2\">手机", b.Get("ProClass.aspx?ClassID=1"));
        Assert.Contains("易想手机", b.Get("ProClass2.aspx?ClassID=1"));
        Assert.Contains("<title>官方集市-", b.Get("_ProClass_list.aspx"));
        Assert.Contains("<title>热卖商品-", b.Get("HotSell.aspx"));
        Assert.Contains("兑换礼品", b.Get("LiPin.aspx"));
        // A non-numeric ClassID must produce the error text rather than an exception page.
        Assert.Contains("参数错误", b.Get("ProClass.aspx?ClassID=x"));
    }

    [Fact]
    public void S3ViewsProductBuyRequestAndHistory()
    {
        var b = new Browser();
        Assert.Contains("<h2>易想手机</h2>", b.Get("ShowProduct.aspx?YX_MID=1"));
        // (?s) lets .* run across line breaks, because the script include and the
        // showtime('time2', seconds, 1) call sit on different lines.
        Assert.Matches("(?s)src='Include/showtime.js'.*showtime\\('time2',\\d+,1\\)", b.Html);
        Assert.Contains("href=\"http://127.0.0.1:8080/showShop.aspx?uin=seller\">进入店铺", b.Html);
        Assert.Contains("function showtime(id, seconds, flag)", b.Get("Include/showtime.js"));
        // The viewed list is cookie showpro ("0,1,2"): the Browser's jar cuts it at the commas, so it goes here as a browser sends it.
        var h = new HttpClient(new HttpClientHandler { UseCookies = false }) { BaseAddress = new Uri(Site.Url) };
        string Viewed(string path, string ids)
        {
            var r = new HttpRequestMessage(HttpMethod.Get, path);
            r.Headers.TryAddWithoutValidation("Cookie", "showpro=" + ids);
            var a = h.Send(r);
            // Headers are put before the body so an assertion can see Set-Cookie as well as the
            // page text.
            return a.Headers + new StreamReader(a.Content.ReadAsStream()).ReadToEnd();
        }
        // Viewing product 2 with "0,1" already stored must append it, giving "0,1,2".
        Assert.Contains("showpro=0,1,2;", Viewed("ShowProduct.aspx?YX_MID=2", "0,1"));
        Assert.Contains("易想手机", Viewed("History_Pro.aspx", "0,1,2"));
        Assert.Contains("易想耳机", Viewed("HistoryProduct.aspx", "0,1,2"));
        Assert.Contains("易想耳机", b.Get("YX_labe.aspx?ClassID=2"));
        Assert.Contains("求购者：求购者", b.Get("showbuyproduct.aspx?YX_MID=12"));
        Assert.Contains("不存在该商品", b.Get("ShowProduct.aspx?YX_MID=999"));
    }

    [Fact]
    public void S4SearchesProducts()
    {
        var b = new Browser();
        Assert.Contains("name=keyword", b.Get("SearchKey.aspx"));
        Assert.Contains("id=searchshop", b.Get("HighlevelSearch.aspx"));
        Assert.Contains("<title>耳-手机搜索页面-", b.Get("search_pros.aspx?keyword=耳&type=2"));
        Assert.Contains("易想耳机", b.Html);
        Assert.DoesNotContain("易想手机", b.Html);
        Assert.Contains("易想耳机", b.Get("HSearchResult.aspx?keyword=耳"));
        // The keyword goes into the title HTML-encoded, so "<b>" shows as &lt;b&gt;.
        Assert.Contains("<title>&lt;b&gt;-商品列表-", b.Get("Productlist.aspx?keyword=<b>"));
    }

    [Fact]
    public void S6ComparesProductsAndBuyRequests()
    {
        var b = new Browser();
        Assert.Contains("易想耳机", b.Post("Product_comp.aspx", ("yx_id", "1"), ("yx_id", "2")));
        Assert.Contains("易想手机", b.Html);
        Assert.Contains("求购二手手机", b.Post("buyproduct_comp.aspx", ("yx_id", "12")));
        Assert.Contains("请选择要对比的商品", b.Post("Product_comp.aspx"));
    }

    [Fact]
    public void S14AsksSellerWhoAnswersAndDeletesAndReviews()
    {
        var m = LoggedIn();
        (string, string)[] Ask(string text) => new[] { ("YX_MID", "2"), ("yx_user", "1"), ("action", "ly"), ("leavemsgarea", text) };
        Assert.Contains("请填写留言评论内容", m.Post("ShowProduct.aspx", Ask("")));
        Assert.Contains("留言评论成功", m.Post("ShowProduct.aspx", Ask("有现货吗<b>")));
        var s = LoggedIn("seller", "seller888");
        // The seller owns product 2, so a message from that account is refused.
        Assert.Contains("你不能给自已留言", s.Post("ShowProduct.aspx", Ask("自问")));
        // The reply id is not known in advance, so it is read from the voteid in the seller's own
        // product page.
        var vote = Regex.Match(s.Get("ShowProduct.aspx?YX_MID=2"), @"proid=2&voteid=(\d+)").Groups[1].Value;
        Assert.Contains("有现货吗&lt;b&gt;", s.Get("YX_ProVotere.aspx?proid=2&voteid=" + vote + "&vipstr=<i>"));
        Assert.Contains("&lt;i&gt;", s.Html);
        // A browser with no login must not be able to post a reply.
        Assert.DoesNotContain("回复成功", new Browser().Post("YX_ProVotere.aspx?Action=OK", ("proid", "2"), ("voteid", vote), ("replycontent", "无")));
        Assert.Contains("回复成功", s.Post("YX_ProVotere.aspx?Action=OK", ("proid", "2"), ("voteid", vote), ("replycontent", "现货<b>充足")));
        Assert.Contains("现货&lt;b&gt;充足", m.Get("ShowProduct.aspx?YX_MID=2"));
        Assert.Contains(">现货&lt;b&gt;充足</TEXTAREA>", s.Get("YX_ProVotere.aspx?proid=2&voteid=" + vote));
        Assert.Contains("删除成功", s.Get("YX_ProVotere.aspx?Action=del&proid=2&voteid=" + vote));
        Assert.DoesNotContain("有现货吗", m.Get("ShowProduct.aspx?YX_MID=2"));

        Assert.Contains("商品评论发表成功", m.Post("Pinglun.aspx?flag=Add&YX_MID=2&YX_ProName=易想耳机", ("pname", "张"), ("pemail", "z@x.cn"), ("pnumber", "5"), ("pcontent", "音质好")));
        // The comment list link is taken from the product page up to its closing quote and then
        // followed.
        Assert.Contains("音质好", m.Get(Regex.Match(m.Get("ShowProduct.aspx?YX_MID=2"), "Pinglun.aspx[^\"]*").Value));
        Assert.Contains("评论：易想耳机", m.Html);
        Assert.Contains("参数错误", m.Get("Pinglun.aspx?YX_MID=x"));
    }

    [Fact]
    public void S15CollectsMarksAndSubscribes()
    {
        var m = LoggedIn();
        // The address includes the member id from the cookie, so repeated runs subscribe a new
        // address and the duplicate check below sees only this run's entry.
        var mail = "news" + m.Cookie("YXShopUser", "CH_userid") + "@x.cn";
        Assert.Contains("订阅成功", m.Get("Mailsubscribe.aspx?falg=addmail&mai=" + mail));
        Assert.Contains("该邮箱已经订阅", m.Get("Mailsubscribe.aspx?falg=addmail&mai=" + mail));
        Assert.Contains("退订成功", m.Get("Mailsubscribe.aspx?falg=delmail&mai=" + mail));
        Assert.Contains("请填写正确的邮箱格式", m.Get("Mailsubscribe.aspx?falg=addmail&mai=bad"));
        Assert.DoesNotContain("订阅成功", m.Html);
        Assert.Contains("该邮箱无订阅", m.Get("Mailsubscribe.aspx?falg=delmail&mai=bad@x.cn"));
        var anon = new Browser();
        Assert.Contains("你还没有登陆", anon.Get("ShowProduct.aspx?YX_MID=1&Flag=1&Proname=x"));
        // Marking needs a login, so an anonymous request gets the prompt and no success text.
        Assert.Contains("请登陆", anon.Get("Mailsubscribe.aspx?falg=pals&names=[x]"));
        Assert.DoesNotContain("标记成功", anon.Html);
    }

    [Fact]
    public void S17ReadsNewsHelpAndCounters()
    {
        var b = new Browser();
        Assert.Contains("商城开业", b.Get("News.aspx"));
        Assert.Contains("<title>【商城公告】", b.Get("Show_ModeNews.aspx?ClassId=1"));
        Assert.Contains("<h3>帮助中心</h3>", b.Get("Help.aspx"));
        Assert.Contains("给管理员留言", b.Get("Messages.aspx"));
        Assert.Contains("<h3>网站地图</h3>", b.Get("Map.aspx"));
        Assert.Contains("Yx_OderSearch.aspx", b.Get("OrderSearch.aspx"));
        // The first run of digits in the response is taken as the view count.
        int Views() => int.Parse(Regex.Match(b.Get("shownewsviewnum.aspx?YX_ID=1"), @"\d+").Value);
        var n = Views();
        b.Get("UpdateViewNews.aspx?YX_ID=1");
        // One call must raise the count by exactly one; tests in the "site" collection do not run
        // in parallel, so nothing else changes it in between.
        Assert.Equal(n + 1, Views());
        Assert.Contains("参数错误", b.Get("Show_ModeNews.aspx?ClassId=x"));
    }
}
