using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Labels, links, complaints, poll, payment settings, statistics, review replies, service contacts and the upgrade pages.
[Collection("site")]
public class SiteAdminTests
{
    const string Add = "Admin/YX_labe/Yx_labeadd.aspx", View = "Admin/YX_labe/yx_labeview.aspx";

    static Browser Admin() => AdminTests.Login();

    /// <summary>
    /// Posting the list's name as __EVENTTARGET acts like choosing value in an auto-postback
    /// dropdown.
    /// </summary>
    static string Select(Browser b, string page, string list, string value) => b.PostBack(page, null, ("__EVENTTARGET", list), (list, value));

    // Adds a dynamic label with one text attribute; gives the label's id.
    static string AddLabel(Browser b, string name, string value, string attr)
    {
        // Add is fetched again before each PostBack, because PostBack reuses the last page's
        // hidden fields.
        b.Get(Add);
        Assert.Contains("操作成功", b.PostBack(Add, "Button1", ("Name", name), ("value", value), ("CheckBox1", "on")));
        b.Get(Add);
        Select(b, Add, "DropDownList1", name);
        Assert.Contains("操作成功", b.PostBack(Add, "Button2", ("TextBox1", attr), ("CheckBox2", "on")));
        // The id is read from the label's link in the list.
        return Regex.Match(b.Get(View), @"YX_FX=(\d+)"">" + name).Groups[1].Value;
    }

    [Fact]
    public void LabelWithAttributeIsCreatedAndListed()
    {
        var b = Admin();
        var id = AddLabel(b, "列表A12", "Hope_A12", "数量");
        b.Get(Add);
        // The same value under another name must be refused.
        Assert.Contains("标签名也存在", b.PostBack(Add, "Button1", ("Name", "别名A12"), ("value", "Hope_A12")));
        Assert.Contains("数量 填写类型", b.Get(View + "?YX_FX=" + id));
        b.Get(View);
        Assert.Contains("列表A12", b.PostBack(View, "Button4", ("lclass", "0"), ("sclass", "2"), ("sj", "A12")));
        Assert.DoesNotContain("页头", b.Html);
    }

    [Fact]
    public void LabelIsEditedAndDeleted()
    {
        const string E = "Admin/YX_labe/Yx_edit.aspx", U = "Admin/YX_labe/yx_labeupdat.aspx";
        var b = Admin();
        var id = AddLabel(b, "改A13", "Hope_A13", "数量");
        b.Get(E);
        Assert.Contains("{$Hope_A13$}", Select(b, E, "DropDown_name", "改A13"));
        // The edit takes two presses. The first carries only the chosen label, and the second
        // carries the new name and value.
        b.PostBack(E, "But_xg", ("DropDown_name", "改A13"));
        Assert.Contains("操作成功", b.PostBack(E, "But_xg", ("DropDown_name", "改A13"), ("TextBox2", "新A13"), ("TextBox1", "Hope_B13")));
        // The attribute id is the value of the checkbox just before its name.
        var attr = Regex.Match(b.Get(View + "?YX_FX=" + id), @"value=""(\d+)"" />数量").Groups[1].Value;
        b.Get(U + "?upnum=" + attr);
        Assert.Contains("操作成功", b.PostBack(U, "Button1", ("TextBox1", attr), ("TextBox2", "长度"), ("TextBox3", ""), ("TextBox4", "0")));
        // A non-numeric id fails.
        Assert.Contains("操作失败", b.PostBack(U, "Button1", ("TextBox1", "x")));
        Assert.Contains("长度", b.Get(View + "?YX_FX=" + id));
        Assert.Contains("新A13</a> 动态标签 Hope_B13", b.Get(View));
        // Button2 with YX_CH deletes the label, and the page goes back to adding.
        Assert.DoesNotContain("新A13", b.PostBack(View, "Button2", ("YX_CH", id)));
        Assert.Contains("添加标签", b.Html);
    }

    [Fact]
    public void LabelTagIsWritten()
    {
        const string W = "Admin/YX_labe/Yx_labewrite.aspx";
        var b = Admin();
        AddLabel(b, "写A14", "Hope_A14", "数量");
        b.Get(W);
        // The box for each attribute has a generated tbN name, so it is read from the page.
        var tb = Regex.Match(Select(b, W, "DropDown_name", "写A14"), @"name=""(tb\d+)""").Groups[1].Value;
        // A value of 5 writes {#Hope_A14*5#}, and a blank value writes {#Hope_A14*#}.
        Assert.Contains("{#Hope_A14*5#}", b.PostBack(W, "Button1", ("DropDown_name", "写A14"), (tb, "5")));
        b.Get(W);
        Assert.Contains("{#Hope_A14*#}", b.PostBack(W, "Button1", ("DropDown_name", "写A14")));
        // Choosing the placeholder item writes no tag.
        Assert.DoesNotContain("{#", Select(b, W, "DropDown_name", "选择标签"));
    }

    static string Upload(Browser b, string file)
    {
        // Browser posts only URL-encoded forms, so the multipart form is built here. The body is
        // just the GIF header bytes.
        var form = new MultipartFormDataContent { { new StringContent("Button1"), "Button1" }, { new ByteArrayContent(Encoding.ASCII.GetBytes("GIF89a")), "FileUpload1", file } };
        foreach (Match m in Regex.Matches(b.Get("Admin/YX_Product/YX_Upfile.aspx"), @"type=""hidden"" name=""(\w+)"" id=""\w+"" value=""([^""]*)"""))
            form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
        // The separate client shares b's cookies but does not update b.Html.
        return new HttpClient(new HttpClientHandler { CookieContainer = b.Cookies }).PostAsync(Site.Url + "Admin/YX_Product/YX_Upfile.aspx", form).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void FriendLinkIsAddedWithUploadedLogoAndEdited()
    {
        const string L = "Admin/YX_Link.aspx";
        var b = Admin();
        Assert.Contains("图片只支持", Upload(b, "a.txt"));
        var logo = Regex.Match(Upload(b, "a.gif"), "imgUrl.value='([^']+)'").Groups[1].Value;
        // The upload lands under the shared web directory, not the temp directory, so it is
        // deleted at once.
        Assert.True(File.Exists(Path.Combine(Site.Root, "web", logo)));
        File.Delete(Path.Combine(Site.Root, "web", logo));
        b.Get(L + "?YX_FS=Add");
        Assert.Contains("操作成功", b.PostBack(L + "?YX_FS=Add", "Button1", ("YX_fcname", "友链A15"), ("lx", "RadioButton1"), ("imgUrl", logo), ("YX_fcurl", "http://a15/"), ("tj", "on")));
        var id = Regex.Match(b.Get(L), @"友链A15 图片 .*?YX_MID=(\d+)").Groups[1].Value;
        Assert.Contains(logo, b.Get(L + "?YX_FS=Edit&YX_MID=" + id));
        Assert.Contains("value=\"友链A15\"", b.Html);
    }

    [Fact]
    public void ComplaintsAndReportsAreHandled()
    {
        const string T = "Admin/Link/tsmng.aspx?type=";
        var b = Admin();
        Assert.Contains("卖家不发货 处理中", b.Get(T + "jb"));
        Assert.Contains("已处理", b.PostBack(T + "jb", "Button2", ("YX_CH", "92"), ("DropDownList1", "0")));
        Assert.Contains("共有0条记录", b.PostBack(T + "jb", "Button4", ("sclass", "1"), ("sj", "abc")));
        Assert.Contains("商品与描述不符 处理中", b.Get(T + "ts"));
        Assert.Contains("商品与描述不符 <font color='red'>已处理", b.PostBack(T + "ts", "Button2", ("DropDownList1", "3")));
        Assert.Contains("商品与描述不符", b.PostBack(T + "ts", "Button2", ("DropDownList1", "1")));
    }

    [Fact]
    public void PollOptionIsAddedRenamedAndShownInTheFrontPoll()
    {
        const string P = "Admin/Link/Inves.aspx";
        var b = Admin();
        b.Get(P + "?YX_FS=Add");
        Assert.Contains("操作成功", b.PostBack(P + "?YX_FS=Add", "Button1", ("YX_fcname", "选项A17")));
        Assert.Contains("选项A17", b.Get("Default.aspx"));
        var id = Regex.Match(b.Get(P), @"选项A17 .*?yx_mid=(\d+)").Groups[1].Value;
        b.Get(P + "?YX_FS=Mod&yx_mid=" + id);
        b.PostBack(P + "?YX_FS=Mod&yx_mid=" + id, "Button1", ("YX_fcname", "改A17"));
        // A delete with YX_MID=0 removes nothing and shows the list with the renamed option.
        Assert.Contains("改A17", b.Get(P + "?YX_FS=Del&YX_MID=0"));
    }

    [Fact]
    public void PaymentSettingsAreSaved()
    {
        const string P = "Admin/Matches/YX_OnlineHK.aspx";
        var b = Admin();
        b.Get(P);
        Assert.Contains("操作成功", b.PostBack(P, "Button1", ("TextBox2", "支付宝"), ("TextBox3", "pay@a18"), ("TextBox4", "k18"), ("TextBox7", "2088")));
        Assert.Contains("value=\"pay@a18\"", b.Get(P));
        b.PostBack(P, "Button1", ("TextBox2", "支付宝A18"));
        b.Get(P);
        b.PostBack(P, "Button1", ("TextBox2", "支付宝"), ("TextBox3", "pay2@a18"));
        b.Get(P);
        b.PostBack(P, "Button7", ("Tb_db", "担保A18"));
        b.Get(P);
        b.PostBack(P, "Button7", ("Tb_db", "官方担保"), ("Cb_db", "on"));
        Assert.Contains("value=\"pay2@a18\"", b.Get(P));
        Assert.Contains("value=\"官方担保\"", b.Html);
    }

    [Fact]
    public void ProductStatisticsAreRanked()
    {
        var b = Admin();
        // Products are ranked by count, highest first.
        Assert.Matches("(?s)统计乙 订购5件.*统计甲 订购3件", b.Get("Admin/Statistics/YX_ProOrder.aspx?Flag=1"));
        Assert.Matches("(?s)统计乙 售出8件.*统计甲 售出5件", b.Get("Admin/Statistics/YX_ProSale.aspx?Flag=1"));
        Assert.Matches("(?s)统计甲 浏览9次.*统计乙 浏览2次", b.Get("Admin/Statistics/YX_Proview.aspx"));
        Assert.Contains("参数错误", b.Get("Admin/Statistics/YX_ProSale.aspx?Flag=x"));
    }

    [Fact]
    public void ReviewReplyIsSaved()
    {
        const string R = "Admin/Yx_Reply.aspx?id=91&b=9";
        var b = Admin();
        Assert.Contains("质量不错", b.Get(R));
        Assert.Contains("回复成功", b.Post(R, ("id", "91"), ("reply", "回复"), ("replycontent", "谢谢 <b>支持</b>")));
        // The reply is stored with the angle brackets stripped, so <b> comes back as b.
        Assert.Contains(">谢谢b支持/b</textarea>", b.Get(R));
    }

    // Reviews posted on the storefront are listed, newest first, each linking to its reply page with the list's b.
    [Fact]
    public void ReviewsAreListedAndAnswered()
    {
        var m = new Browser();
        foreach (var text in new[] { "评论一A18", "评论二A18" })
        {
            Assert.Contains("商品评论发表成功", m.Post("Pinglun.aspx?flag=Add&YX_MID=2&YX_ProName=易想耳机", ("pname", "王A18"), ("pemail", "w@x.cn"), ("pnumber", "4"), ("pcontent", text)));
        }
        var b = Admin();
        Assert.Contains("商品评论管理", b.Get("Admin/Yx_Reply.aspx"));
        // The second review is listed before the first, and each links to its reply page with b=9.
        Assert.Matches("评论二A18</td><td></td><td><a href='Yx_Reply.aspx\\?id=\\d+&b=9'>.*评论一A18", b.Html);
        var reply = Regex.Match(b.Html, "评论一A18</td><td></td><td><a href='(Yx_Reply.aspx\\?id=(\\d+)&b=9)'").Groups;
        Assert.Contains("评论一A18", b.Get("Admin/" + reply[1].Value));
        Assert.Contains("Yx_Pinglun.aspx?a=0&b=9", b.Html);
        Assert.Contains("回复成功", b.Post("Admin/" + reply[1].Value, ("id", reply[2].Value), ("reply", "回复"), ("replycontent", "谢谢A18")));
        Assert.Contains("评论一A18</td><td>谢谢A18</td>", b.Get("Admin/Yx_Pinglun.aspx?a=0&b=9"));
    }

    [Fact]
    public void ServiceContactsAreAddedAndDeleted()
    {
        const string Q = "Admin/QQ/Yx_QQ.aspx";
        var b = Admin();
        b.Get(Q);
        Assert.Contains("添加成功", b.PostBack(Q, "Button1", ("TextBox1", "12345678"), ("TextBox2", "客服"), ("TextBox3", "88"), ("TextBox4", "a@b")));
        b.Get(Q);
        Assert.Contains("请填写完整所有数据", b.PostBack(Q, "Button1", ("TextBox1", ""), ("TextBox2", "客服"), ("TextBox3", "88"), ("TextBox4", "a@b")));
        b.Get(Q);
        // A number containing letters is refused and nothing is added.
        var no = b.PostBack(Q, "Button1", ("TextBox1", "12ab56"), ("TextBox2", "客服"), ("TextBox3", "88"), ("TextBox4", "a@b"));
        Assert.Contains("数据类型不正确", no);
        Assert.DoesNotContain("添加成功", no);
        b.Get(Q);
        b.PostBack(Q, "Button1", ("TextBox1", "87654321"), ("TextBox2", "客服"), ("TextBox3", "88"), ("TextBox4", "a@b"));
        // The id of the 12345678 row. Requesting ?id= deletes that row only.
        var id = Regex.Match(b.Get(Q), @"id=(\d+)"">删除</a></td><td>\d+</td><td>12345678<").Groups[1].Value;
        Assert.DoesNotContain("12345678", b.Get(Q + "?id=" + id));
        Assert.Contains("87654321", b.Html);
        Assert.DoesNotContain("出错", b.Html);
        foreach (var p in new[] { "Admin/QQ/YX_MSN.aspx", "Admin/QQ/YX_MYT.aspx" })
        {
            b.Get(p);
            Assert.Contains("操作成功", b.PostBack(p, "Button1", ("TextBox1", "im@a22"), ("TextBox2", "客服"), ("TextBox3", "")));
            Assert.Contains("im@a22", b.Get(p));
        }
        // A non-numeric id gives the error message.
        Assert.Contains("操作有误", b.Get("Admin/QQ/YX_MSN.aspx?id=x"));
    }

    [Fact]
    public void DatabaseUpgradesRun()
    {
        var b = new Browser();
        b.Get("index.aspx");
        Assert.Contains("已成功升级到YxMall_V2.4", b.PostBack("index.aspx", "Button1"));
        Assert.Contains("升级执行成功", b.Get("update_02.aspx"));
        // The product joins class 252 only after updatetype runs, so this order of pages matters.
        Assert.DoesNotContain("统计甲", b.Get("Productlist.aspx?ClassID=252"));
        b.Get("updatetype.aspx");
        Assert.Contains("统计甲", b.Get("Productlist.aspx?ClassID=252"));
    }
}
