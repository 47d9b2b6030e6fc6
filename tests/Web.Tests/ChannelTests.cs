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
        AddChannel(b, "t8e&x");
        var id = Regex.Match(b.Get(List), "YX_EditChannel.aspx\\?YX_ID=(\\d+)\">编辑</a> <a[^>]*ChannelDir=t8edit").Groups[1].Value;
        var del2 = Regex.Match(b.Html, "href=\"(YX_EditChannel.aspx\\?Flag=Del[^\"]*ChannelDir=t8e&x[^\"]*)\"").Groups[1].Value;
        var form = b.Get("Admin/channel/YX_EditChannel.aspx?YX_ID=" + id);
        b.Get("Admin/channel/YX_EditChannel.aspx?YX_ID=" + Regex.Match(del2, "YX_ID=(\\d+)").Groups[1].Value); // the other channel opened meanwhile
        b.Html = form;
        Assert.Contains("操作成功", b.PostBack("Admin/channel/YX_EditChannel.aspx?YX_ID=" + id, "Button1", ("Channelname", "改名频道"), ("dir", "t8edit")));
        Assert.True(File.Exists(Path.Combine(Web, "t8edit", "ArticleList.aspx")));
        Assert.True(File.Exists(Path.Combine(Web, "t8e&x", "ArticleList.aspx")));
        b.Get("Admin/channel/" + del2);
        Assert.False(Directory.Exists(Path.Combine(Web, "t8e&x")));
        Assert.Contains("改名频道", b.Get(List));
        Assert.Contains("操作成功", b.Get("Admin/channel/YX_EditChannel.aspx?Flag=Del&YX_ID=" + id + "&ChannelDir=t8edit&ChannelID=" + id));
        Assert.False(Directory.Exists(Path.Combine(Web, "t8edit")));
        Assert.DoesNotContain("改名频道", b.Get(List));
    }

    // A template is saved under the channel picked in its form (a new channel here), not the one of the page's address.
    [Fact]
    public void ChannelTemplateIsAddedAndEdited()
    {
        var b = Admin();
        AddChannel(b, "t8tpl");
        var channel = Regex.Match(b.Get(List), "YX_ID=(\\d+)\">编辑</a> <a[^>]*ChannelDir=t8tpl").Groups[1].Value;
        const string page = "Admin/channel/YX_Admin_SitModel.aspx?ChannelID=1";
        b.Get(page + "&YX_FS=Add");
        Assert.Contains("操作成功", b.PostBack(page + "&YX_FS=Add", "Button1", ("YX_fcname", "T8List"), ("TextBox2", "t8"), ("content1", "<h1>{$Hope_Title$}</h1>"), ("DropDownList4", channel)));
        Assert.DoesNotContain("T8List", b.Get(page));
        var edit = Regex.Match(b.Get("Admin/channel/YX_Admin_SitModel.aspx?ChannelID=" + channel), "YX_FS=Edit&YX_ID=(\\d+)&ChannelID=" + channel + "\">T8List<").Groups[1].Value;
        b.Get(page + "&YX_FS=Edit&YX_ID=" + edit);
        Assert.Contains("{$Hope_Title$}", b.Html);
        Assert.Contains("selected=\"selected\" value=\"" + channel + "\"", b.Html);
        b.PostBack(page + "&YX_FS=Edit&YX_ID=" + edit, "Button3", ("TextBox1", "T8List2"), ("DropDownList5", "1"));
        Assert.Contains("T8List2", b.Get(page));
        b.Get("Admin/channel/YX_EditChannel.aspx?Flag=Del&YX_ID=" + channel + "&ChannelDir=t8tpl&ChannelID=" + channel);
    }

    // Adds an article category of channel 1 through the category form; gives its id, read off the category list.
    static string AddCategory(Browser b, string name, string parent)
    {
        const string add = "Admin/channel/YX_AddArticleClass.aspx?action=add&ChannelID=1";
        b.Get(add);
        Assert.Contains("添加成功", b.PostBack(add, "Button1", ("TextBox1", name), ("DropDownList1", parent)));
        return Regex.Match(b.Get("Admin/channel/YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=1"), name + "</td><td><a href=\"Move_Class.aspx\\?YX_MID=(\\d+)").Groups[1].Value;
    }

    static string Move(Browser b, string id, string to)
    {
        string page = "Admin/channel/Move_Class.aspx?YX_MID=" + id + "&ChannelID=1";
        b.Get(page);
        return b.PostBack(page, "Button1", ("classroot2", to));
    }

    // Seed categories 1 and 10 (with 11 and 12 below it). A category moves with its subtree, and paths are compared by
    // whole elements: 10 moved from under 1 to a new top category (id 13 and up) keeps 12's path "0,N,10,11", so it can't
    // go under 12; and 1 goes under 12, whose path "0,N,10,11" begins with the digits "0,1", then back to the top.
    [Fact]
    public void CategoryMovesWithItsSubcategories()
    {
        var b = Admin();
        Assert.Contains("操作成功", Move(b, "10", "1"));
        Assert.Contains("您不能指定该分类的下属分类作为所属分类", Move(b, "10", "12"));
        var top = AddCategory(b, "t19顶", "0");
        Assert.Contains("操作成功", Move(b, "10", top));
        Assert.Contains("您不能指定该分类的下属分类作为所属分类", Move(b, "10", "12"));
        Assert.Contains("操作成功", Move(b, "1", "12"));
        Assert.Contains("操作成功", Move(b, "1", "0")); // 12 is a leaf again, where articles go
    }

    // Two top categories with one below each; an article goes into a new one; moving one ends on the list's new tree.
    [Fact]
    public void CategoriesAreAddedAndMoved()
    {
        var b = Admin();
        var a = AddCategory(b, "t18甲", "0");
        var c = AddCategory(b, "t18乙", "0");
        var a1 = AddCategory(b, "t18甲子", a);
        AddCategory(b, "t18乙子", c);
        Assert.Matches("&nbsp;t18甲</td>.*&nbsp;&nbsp;├t18甲子</td>.*&nbsp;t18乙</td>.*&nbsp;&nbsp;├t18乙子</td>", b.Html);
        b.Get("Admin/channel/YX_News.aspx?ChannelID=1");
        Assert.Contains("添加成功", b.PostBack("Admin/channel/YX_News.aspx?ChannelID=1", "Button1", ("classroot", a1), ("CH2", "t18文章"), ("FreeTextBox1", "正文")));
        Assert.Contains("location.href='YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=1'", Move(b, c, a1));
        Assert.Matches("&nbsp;t18甲</td>.*&nbsp;&nbsp;├t18甲子</td>.*(&nbsp;){4}├t18乙</td>.*(&nbsp;){6}├t18乙子</td>",
            b.Get("Admin/channel/YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=1"));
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
        var other = new Browser(); // another member deletes his own articles of the channel
        Member.LogIn(other, "buyer", "buyer888");
        other.Get("Admin/channel/YX_News.aspx?YX_FS=Del&YX_MID=" + row.Groups[1].Value + "&ChannelID=1");
        other.Get(page);
        other.PostBack(page, "Button1", ("classroot", "12"), ("CH2", "t8他文"), ("FreeTextBox1", "他文"));
        var its = Regex.Match(other.Get(mine + "0"), "value=\"(\\d+)\" /> <a[^>]*>t8他文<").Groups[1].Value;
        Assert.Contains("操作成功", other.PostBack(mine + "0", "Button2", ("YX_CH", its), ("DropDownList1", "8")));
        Assert.DoesNotContain("t8他文", other.Get(mine + "0"));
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
