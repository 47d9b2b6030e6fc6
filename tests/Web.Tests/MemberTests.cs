using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The member centre (issue 10). Seed member 'vip' (id 10) owns the rows no page can make: an order, buy requests, auction bids, a reply.
[Collection("site")]
public class MemberTests
{
    readonly Site site;
    public MemberTests(Site site) { this.site = site; }

    static Browser NewMember(out string name) { var b = new Browser(); name = Member.SignUp(b); Member.LogIn(b, name, Member.Password); return b; }
    static Browser Vip() { var b = new Browser(); Member.LogIn(b, "vip", "vip888"); return b; }
    /// <summary>
    /// Gives the control name from a link whose text starts with text, with quotes escaped as
    /// &amp;#39;. Gives "" when no link matches.
    /// </summary>
    static string Target(string html, string text) => Regex.Match(html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + text).Groups[1].Value;

    [Fact]
    public void M1RegisterSendsMailAndRefusesATakenName()
    {
        var b = new Browser();
        var name = Member.SignUp(b);
        // Mail is delivered as files into MailDir. One of them must be addressed to the new
        // member.
        Assert.Contains(Directory.GetFiles(site.MailDir), f => File.ReadAllText(f).Contains("To: " + name + "@localhost"));
        // The same name again, with every other field changed or blank, must be refused for the
        // name alone.
        b.Post("VipUser/VipReg.aspx?Action=Add", ("vipname", name), ("vippassword", "x"), ("nickname", ""), ("vipemail", name + "@other"),
            ("vippwdquestion", ""), ("vippwdanswer", ""), ("vipqq", ""), ("prov", "0"), ("city", "0"));
        Assert.Contains("用户名已经被使用", b.Html);
    }

    [Fact]
    public void M2RecoverPasswordByQuestion()
    {
        var b = new Browser();
        var name = Member.SignUp(b);
        // The wrong answer comes first and the right one second, in the same browser. The
        // new-password step depends on the question step done in that session.
        Assert.Contains("帐号错误或提示问题不对", b.Post("VipUser/Yx_FindPass.aspx?Action=Submit", ("vipuser", name), ("question", "q"), ("Daan", "wrong")));
        Assert.Contains("设置新密码", b.Post("VipUser/Yx_FindPass.aspx?Action=Submit", ("vipuser", name), ("question", "q"), ("Daan", "a")));
        Assert.Contains("修改成功", b.Post("VipUser/FindPass2.aspx?Action=Ok", ("pass1", "found1")));
        Member.LogIn(b, name, "found1");
        // A fresh browser that skipped the question step is turned away.
        Assert.Contains("请先回答密码提示问题", new Browser().Post("VipUser/FindPass2.aspx?Action=Ok", ("pass1", "found2")));
    }

    [Fact]
    public void M3ChangePassword()
    {
        var b = NewMember(out var name);
        Assert.Contains("密码不正确", b.Post("VipUser/Yx_ModiPass.aspx?Action=Save", ("oldpassword", "wrong"), ("newpassword", "changed1")));
        Assert.Contains("操作成功", b.Post("VipUser/Yx_ModiPass.aspx?Action=Save", ("oldpassword", Member.Password), ("newpassword", "changed1")));
        // A fresh browser proves the new password works without the old session.
        Member.LogIn(new Browser(), name, "changed1");
    }

    [Fact]
    public void M4ProfileFieldsShowInTheirPlaces()
    {
        var b = NewMember(out _);
        // The quote in vipanswer and the markup in city are there to check escaping when the form
        // is shown again.
        Assert.Contains("操作成功", b.Post("VipUser/Yx_VipInfo.aspx?Action=Save", ("vipanswer", "a'2"), ("vipborn", "1990-01-02"), ("vipemail", "p@localhost"),
            ("viphome", "home.example"), ("vipmobile", "13800000000"), ("prov", "1"), ("city", "<b>2</b>"), ("vipmsn", "m@msn"), ("vippost", "100000"),
            ("vipqq", "12345"), ("vipquestion", "q2"), ("vipsex", "1"), ("dq", "010"), ("viptel", "87654321"), ("viprealname", "王五")));
        var html = b.Get("VipUser/Yx_VipInfo.aspx");
        // a'2 must come back as a&#39;2 and <b>2</b> as &lt;b&gt;2&lt;/b&gt;.
        foreach (var f in new[] { "vipmsn value=\"m@msn\"", "dq value=\"010\"", "viptel value=\"87654321\"", "viprealname value=\"王五\"", "city value=\"&lt;b&gt;2&lt;/b&gt;\"", "vipanswer value=\"a&#39;2\"", "value='1' checked", "地址：<br>" })
            Assert.Contains(f, html);
    }

    [Fact]
    public void M5ShippingContact()
    {
        var b = NewMember(out _);
        Assert.Contains("操作成功", b.Post("VipUser/Yx_ProVipInfo.aspx?Action=Save", ("vippname", "赵<b>六"), ("vippaddr", "广州市"), ("vippemail", "z@localhost"), ("vipppost", "510000"), ("vipptel", "020-1234")));
        Assert.Contains("vippaddr value=\"广州市\"", b.Get("VipUser/Yx_ProVipInfo.aspx"));
        Assert.Contains("vippname value=\"赵&lt;b&gt;六\"", b.Html);
    }

    [Fact]
    public void M6MemberCentreNeedsTheLogin()
    {
        Assert.Contains("请重新登陆", new Browser().Get("VipUser/Managevip_index.aspx"));
        var html = NewMember(out _).Get("VipUser/Managevip_index.aspx");
        Assert.Contains("个人资料", html);
        Assert.Contains("你还没有开通店铺", html);
        Assert.Contains("class=foot", html);
    }

    [Fact]
    public void M7MessageToTheAdministrator()
    {
        Assert.Contains("请重新登陆", new Browser().Get("VipUser/Yx_Messages.aspx"));
        // An anonymous send does not succeed. It lands on a storefront page.
        Assert.Contains("最新商品", new Browser().Post("VipUser/Yx_VipSend.aspx?Action=Send", ("Yx_MTitle", "退货"), ("Yx_MContent", "请帮我退货")));
        var b = NewMember(out _);
        Assert.Contains("消息发送成功", b.Post("VipUser/Yx_VipSend.aspx?Action=Send", ("Yx_MTitle", "退货"), ("Yx_MContent", "请帮我退货")));
        // The message id comes from the inbox link to the message just sent.
        var id = Regex.Match(b.Get("VipUser/Yx_Messages.aspx"), "Yx_VipNews.aspx\\?id=(\\d+)'>退货").Groups[1].Value;
        Assert.Contains("请帮我退货", b.Get("VipUser/Yx_VipNews.aspx?id=" + id));
        // Opening the message changes its state in the inbox.
        Assert.Contains("已阅读", b.Get("VipUser/Yx_Messages.aspx"));
        // Passing YX_MID removes that message from the list.
        Assert.DoesNotContain("退货", b.Get("VipUser/Yx_Messages.aspx?YX_MID=" + id));
        // Message 10 is seeded for vip.
        Assert.Contains("发票已寄出", Vip().Get("VipUser/Yx_VipNews.aspx?id=10"));
    }

    [Fact]
    public void M8OrdersAndDetail()
    {
        var b = Vip();
        Assert.Contains("Yx_OderSearch.aspx?type=1&id=V10", b.Get("VipUser/Yx_VipOder.aspx"));
        Assert.Contains("易想手机", b.Get("VipUser/Yx_OderSearch.aspx?type=1&id=V10"));
        // Another member asking for vip's order V10 gets the not-found message.
        Assert.Contains("无此订单号", NewMember(out _).Get("VipUser/Yx_OderSearch.aspx?type=1&id=V10"));
        Assert.DoesNotContain("担保商品", b.Get("VipUser/yx_cerdpj.aspx?action=pj&orderid=11")); // the buyer's order, not vip's
    }

    [Fact]
    public void M12Favourites()
    {
        var b = NewMember(out _);
        Assert.Contains("成功收藏", b.Get("ShowProduct.aspx?YX_MID=1&Proname=易想手机"));
        Assert.Contains("DelColl.aspx?id=", b.Get("VipUser/Yx_VipCollection.aspx"));
        // The yx_id of the only favourite, which is needed for the delete link.
        var id = Regex.Match(b.Get("VipUser/my_collect_list.aspx"), "yx_id=(\\d+)&").Groups[1].Value;
        Assert.Contains("删除成功", b.Get("VipUser/my_collect_list.aspx?action=del&yx_id=" + id));
        Assert.DoesNotContain("易想手机", b.Get("VipUser/my_collect_list.aspx"));
    }

    [Fact]
    public void M13PointsForAGift()
    {
        var b = NewMember(out _);
        // A new member's points do not reach 100, so gift 101 is refused. Gift 10, at 0 points,
        // goes through.
        Assert.Contains("积分不够", b.Get("VipUser/YX_VipJF.aspx?Flag=DH&YX_ID=101&ProJF=100"));
        Assert.Contains("奖品兑换成功", b.Get("VipUser/YX_VipJF.aspx?Flag=DH&YX_ID=10&ProJF=0"));
        Assert.Contains("钥匙扣</td><td>0分</td><td>未处理", b.Get("VipUser/YX_VipJF.aspx"));
    }

    [Fact]
    public void M15BuyRequests()
    {
        var b = Vip();
        Assert.Contains("求购耳机", b.Get("VipUser/yx_buyer.aspx?type=2"));
        b.Get("VipUser/yx_buyer.aspx?type=1");
        // The first postback puts the row into edit mode.
        b.PostBack("VipUser/yx_buyer.aspx?type=1", null, ("__EVENTTARGET", Target(b.Html, "修改数量")));
        // The grid gives the text box a generated name, so it is read from the page.
        var box = Regex.Match(b.Html, "name=\"([^\"]*TextBox1)\"").Groups[1].Value;
        // Zero is refused and non-numeric text too. Only then is 7 saved.
        Assert.Contains("数量不能为0", b.PostBack("VipUser/yx_buyer.aspx?type=1", null, ("__EVENTTARGET", Target(b.Html, "更新")), (box, "0")));
        Assert.DoesNotContain("修改成功", b.Html);
        Assert.Contains("请输入数正确的数量", b.PostBack("VipUser/yx_buyer.aspx?type=1", null, ("__EVENTTARGET", Target(b.Html, "更新")), (box, "7个")));
        Assert.Contains("修改成功", b.PostBack("VipUser/yx_buyer.aspx?type=1", null, ("__EVENTTARGET", Target(b.Html, "更新")), (box, "7")));
        Assert.Contains("<td>7</td>", b.Get("VipUser/yx_buyer.aspx?type=1"));
        // Button1 with YX_CH=10 removes buy request 10.
        Assert.DoesNotContain("求购手机", b.PostBack("VipUser/yx_buyer.aspx?type=1", "Button1", ("YX_CH", "10")));
    }

    [Fact]
    public void M16EndedAuctions()
    {
        var html = Vip().Get("VipUser/buyover_commodity.aspx");
        Assert.Contains("我的出价120 领先", html);
        Assert.Contains("我的出价100 出局", html);
    }

    [Fact]
    public void M17ProductMarks()
    {
        var b = NewMember(out _);
        // The mark is passed in square brackets.
        Assert.Contains("标记成功", b.Get("Mailsubscribe.aspx?falg=pals&names=[好手机]&classid=2&proid=1"));
        var id = Regex.Match(b.Get("UserDetail.aspx"), "Flag=edit&YX_ID=(\\d+)").Groups[1].Value;
        Assert.Contains("value=\"好手机\"", b.Get("UserDetail.aspx?Flag=edit&YX_ID=" + id));
        Assert.Contains("操作成功", b.PostBack("UserDetail.aspx?Flag=edit&YX_ID=" + id, "Button1", ("TextBox1", "旧手机")));
        Assert.Contains("手机 旧手机", b.Get("UserDetail.aspx"));
        // An id carrying markup must not be echoed back.
        Assert.DoesNotContain("<b>", b.Get("UserDetail.aspx?Flag=edit&YX_ID=<b>" + id));
        var other = NewMember(out _);
        // A second member can neither delete nor edit b's mark. The mark keeps its text after both
        // attempts.
        other.Get("UserDetail.aspx?Flag=Del&YX_ID=" + id);
        Assert.DoesNotContain("旧手机", other.Get("UserDetail.aspx?Flag=edit&YX_ID=" + id));
        other.PostBack("UserDetail.aspx?Flag=edit&YX_ID=" + id, "Button1", ("TextBox1", "他的"));
        Assert.Contains("手机 旧手机", b.Get("UserDetail.aspx"));
        // Only the owner's delete removes it.
        Assert.DoesNotContain("旧手机", b.Get("UserDetail.aspx?Flag=Del&YX_ID=" + id));
    }

    [Fact]
    public void CategoryXml()
    {
        var b = new Browser();
        Assert.Contains("<YX_ClassName>手机</YX_ClassName>", b.Get("VipUser/RetPinpai.aspx?state=1"));
        // Category 2 sits under category 1, so its path is 0,1.
        Assert.Contains("<YX_ParentPath>0,1</YX_ParentPath>", b.Get("VipUser/RetPinpai.aspx?id=2"));
    }
}
