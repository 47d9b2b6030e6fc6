using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Channels, their page templates, article categories, articles and the static article pages (seed channel 1).
[Collection("site")]
public class ChannelTests
{
    const string Add = "Admin/channel/YX_AddChannel.aspx", List = "Admin/channel/YX_AdminChannel.aspx";
    static readonly string Web = Path.Combine(Site.Root, "web");

    // The administrator logged in at Admin/index.aspx, and member 1 ("seller") logged in at login.aspx.
    static Browser Admin()
    {
        var b = AdminTests.Login();
        Member.LogIn(b, "seller", "seller888");
        return b;
    }

    static string AddChannel(Browser b, string dir)
    {
        b.Get(Add);
        return b.PostBack(Add, "Button1", ("Channelname", "频道" + dir), ("exc", "e"), ("url", "u"), ("dir", dir), ("DropDownList1", "1"));
    }

    [Fact]
    public void ChannelIsAddedWithTheModelFilesAndAnExistingFolderIsRefused()
    {
        var b = Admin();
        Assert.Contains("添加成功", AddChannel(b, "t8add"));
        Assert.True(File.Exists(Path.Combine(Web, "t8add", "ArticleList.aspx")));
        Assert.Contains("文件夹存在", AddChannel(b, "t8add"));
        Assert.DoesNotContain("添加成功", b.Html);
        Directory.Delete(Path.Combine(Web, "t8add"), true);
    }

    [Fact]
    public void ChannelIsEditedKeepingItsFolderAndDeleted()
    {
        var b = Admin();
        AddChannel(b, "t8edit");
        var id = Regex.Match(b.Get(List), "YX_EditChannel.aspx\\?YX_ID=(\\d+)\">编辑</a> <a[^>]*ChannelDir=t8edit").Groups[1].Value;
        b.Get("Admin/channel/YX_EditChannel.aspx?YX_ID=" + id);
        Assert.Contains("操作成功", b.PostBack("Admin/channel/YX_EditChannel.aspx?YX_ID=" + id, "Button1", ("Channelname", "改名频道"), ("dir", "t8edit")));
        Assert.True(File.Exists(Path.Combine(Web, "t8edit", "ArticleList.aspx")));
        Assert.Contains("改名频道", b.Get(List));
        Assert.Contains("操作成功", b.Get("Admin/channel/YX_EditChannel.aspx?Flag=Del&YX_ID=" + id + "&ChannelDir=t8edit&ChannelID=" + id));
        Assert.False(Directory.Exists(Path.Combine(Web, "t8edit")));
        Assert.DoesNotContain("改名频道", b.Get(List));
    }

    [Fact]
    public void ChannelTemplateIsAddedAndEdited()
    {
        var b = Admin();
        const string page = "Admin/channel/YX_Admin_SitModel.aspx?ChannelID=1";
        b.Get(page + "&YX_FS=Add");
        Assert.Contains("操作成功", b.PostBack(page + "&YX_FS=Add", "Button1", ("YX_fcname", "T8List"), ("TextBox2", "t8"), ("content1", "<h1>{$Hope_Title$}</h1>")));
        var edit = Regex.Match(b.Get(page), "YX_FS=Edit&YX_ID=(\\d+)&ChannelID=1\">T8List<").Groups[1].Value;
        b.Get(page + "&YX_FS=Edit&YX_ID=" + edit);
        Assert.Contains("{$Hope_Title$}", b.Html);
        b.PostBack(page + "&YX_FS=Edit&YX_ID=" + edit, "Button3", ("TextBox1", "T8List2"));
        Assert.Contains("T8List2", b.Get(page));
    }

    // Category 10 (with 11 and 12 below it) moves under 1; its subtree's paths follow ("0,1,10,11" for 12), which the
    // check that refuses a move under one's own subcategory then reads.
    [Fact]
    public void CategoryMovesWithItsSubcategories()
    {
        var b = Admin();
        const string page = "Admin/channel/Move_Class.aspx?YX_MID=10&ChannelID=1";
        b.Get(page);
        Assert.Contains("操作成功", b.PostBack(page, "Button1", ("classroot2", "1")));
        b.Get(page);
        Assert.Contains("您不能指定该分类的下属分类作为所属分类", b.PostBack(page, "Button1", ("classroot2", "12")));
    }

    [Fact]
    public void MemberPostsAnArticleThatIsApprovedAndListed()
    {
        var b = Admin();
        const string page = "Admin/channel/YX_News.aspx?ChannelID=1", mine = "Admin/channel/YX_News.aspx?YX_FS=Admin&ChannelID=1&YX_fla=";
        b.Get(page);
        Assert.Contains("请重新选择分类", b.PostBack(page, "Button1", ("classroot", "0"), ("CH2", "t8文章"), ("FreeTextBox1", "正文")));
        b.Get(page);
        Assert.Contains("添加成功", b.PostBack(page, "Button1", ("classroot", "12"), ("CH2", "t8文章"), ("FreeTextBox1", "t8正文")));
        var row = Regex.Match(b.Get(mine + "1"), "value=\"(\\d+)\" /> <a href=\"../../(Html/\\d+.htm)\">t8文章<");
        Assert.Contains("t8正文", b.Get(row.Groups[2].Value));
        b.Get(mine + "1");
        Assert.Contains("操作成功", b.PostBack(mine + "1", "Button2", ("YX_CH", row.Groups[1].Value), ("DropDownList1", "0")));
        Assert.DoesNotContain("t8文章", b.Get(mine + "1"));
        Assert.Contains("t8文章", b.Get(mine + "2"));
        File.Delete(Path.Combine(Web, row.Groups[2].Value));
    }

    [Fact]
    public void StaticArticlePagesAreRebuiltByIdRange()
    {
        var b = Admin();
        const string page = "Admin/YX_GetNewsHtml.aspx?ChannelID=1";
        var file = Path.Combine(Web, "Html", "03070905012.htm");
        b.Get(page);
        Assert.Contains("起始ID不能大于或等于结束ID", b.PostBack(page, "Button1", ("TextBox1", "3"), ("TextBox2", "3")));
        b.Get(page);
        Assert.Contains("setPgb('pgbMain',100,1,", b.PostBack(page, "Button1", ("TextBox1", "1"), ("TextBox2", "3")));
        Assert.Contains("新机上市", File.ReadAllText(file));
        File.Delete(file);
    }
}
