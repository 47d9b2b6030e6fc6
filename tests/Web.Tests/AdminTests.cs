using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class AdminTests
{
    // Reads the captcha's digits as a person would: each place gets the digit whose glyph, drawn as CreateImage draws
    // its text (bold sans 12, dark blue at 5,2, by Mono's System.Drawing), matches the image best; blue minus red
    // leaves the grey noise lines out.
    const string Reader = @"using System.Drawing;
var c=new Bitmap(Environment.GetEnvironmentVariable(""PNG""));var s="""";Func<Bitmap,int,int,int> k=(b,x,y)=>b.GetPixel(x,y).B-b.GetPixel(x,y).R;
for(int i=0;i<4;i++){int m=int.MaxValue;char z='0';for(char d='0';d<='9';d++){var r=new Bitmap(60,22);var g=Graphics.FromImage(r);g.Clear(Color.White);
g.DrawString(s+d,new Font(FontFamily.GenericSansSerif,12,FontStyle.Bold),Brushes.DarkBlue,5,2);int e=0;
for(int x=0;x<60;x++)for(int y=0;y<22;y++)e+=Math.Abs(k(c,x,y)-k(r,x,y));if(e<m){m=e;z=d;}}s+=z;}print(s);";

    public static string Captcha(Browser b, string page = "Admin/Image.aspx")
    {
        var png = Path.GetTempFileName();
        File.WriteAllBytes(png, new HttpClient(new HttpClientHandler { CookieContainer = b.Cookies }).GetByteArrayAsync(Site.Url + page).Result);
        File.WriteAllText(png + ".csx", Reader);
        var info = new ProcessStartInfo("csharp", "-r:System.Drawing " + png + ".csx") { RedirectStandardOutput = true };
        info.Environment["PNG"] = png;
        var code = Process.Start(info).StandardOutput.ReadToEnd().Trim();
        File.Delete(png); File.Delete(png + ".csx");
        return code;
    }

    // Logs in at Admin/index.aspx with the captcha read from the image (or the given code); Html holds the answer.
    public static Browser Login(string user = "admin", string pwd = "admin888", string code = null)
    {
        var b = new Browser();
        var read = Captcha(b);
        b.Post("Admin/index.aspx", ("Flag", "Login"), ("username", user), ("password", pwd), ("code1", code ?? read));
        return b;
    }

    static string AddAdmin(Browser b, string name)
    {
        b.Get("Admin/YX_AddMaster.aspx");
        Assert.Contains("操作成功", b.PostBack("Admin/YX_AddMaster.aspx", "Button1", ("YX_Manage", name), ("YX_Pwd", "pw1234")));
        return Regex.Match(b.Get("Admin/YX_SystemMaster.aspx"), name + "</td>.*?YX_MID=(\\d+)").Groups[1].Value;
    }

    [Fact]
    public void HelpPageShowsItsTextInAnyLetterCase()
    {
        var b = new Browser();
        Assert.Contains("频道管理", b.Get("Admin/YX_readme.aspx"));
        Assert.Contains("频道管理", b.Get("admin/yx_readme.aspx"));
    }

    [Fact]
    public void AdminLogsInSeesTheMenuAndLogsOut()
    {
        var b = Login();
        Assert.Contains("YX_AdminTop.aspx", b.Html);
        Assert.Equal("1|1|1|1|1|1|1|1|1", b.Cookie("adminlogin", "yx_diction"));
        var menu = b.Get("Admin/Default.aspx");
        string Open(string link) => b.Get("Admin/" + Regex.Match(menu, "href=\"([^\"]*)\" target=\"mainFrame\">" + link + "<").Groups[1].Value);
        Assert.Contains("Move_Class.aspx?YX_MID=12&ChannelID=1", Open("文章分类管理"));
        Assert.Contains("添加标签", Open("自定义标签管理"));
        Assert.Contains("添加属性", b.Get("Admin/" + Regex.Match(menu, "href=\"(YX_labe/[^\"]*)\" target=\"mainFrame\">添加<").Groups[1].Value));
        b.Get("Admin/Logout.aspx");
        Assert.Null(b.Cookie("adminlogin"));
        Assert.Contains("登录超时", b.Get("Admin/YX_SystemMaster.aspx"));
    }

    [Fact]
    public void WrongCaptchaOrPasswordIsRefused()
    {
        Assert.Contains("验证码不正确", Login(code: "0000").Html);
        var b = new Browser();
        var code = Captcha(b);
        Assert.Contains("登录用户名密码不正确", b.Post("Admin/index.aspx", ("Flag", "Login"), ("username", "admin"), ("password", "wrong"), ("code1", code)));
        Assert.Contains("验证码不正确", b.Post("Admin/index.aspx", ("Flag", "Login"), ("username", "admin"), ("password", "admin888"), ("code1", code)));
        Assert.Null(b.Cookie("adminlogin"));
    }

    [Fact]
    public void LoginLogIsListedAndDeleted()
    {
        var b = Login();
        var id = Regex.Match(b.Get("Admin/YX_Login_info.aspx"), "value=\"(\\d+)\"> admin [^<]*√").Groups[1].Value;
        Assert.Contains("登录超时", new Browser().Get("Admin/YX_Login_info.aspx?YX_MID=" + id));
        Assert.Contains("value=\"" + id + "\"> admin", b.Get("Admin/YX_Login_info.aspx"));
        Assert.Contains("操作成功", b.PostBack("Admin/YX_Login_info.aspx", "Button1", ("YX_CH", id)));
        Assert.DoesNotContain("value=\"" + id + "\"", b.Get("Admin/YX_Login_info.aspx"));
        Assert.Contains("删除所选", b.Get("Admin/YX_Login_info.aspx?YX_MID=40000"));
        Assert.DoesNotContain("操作成功", b.PostBack("Admin/YX_Login_info.aspx", "Button1"));
    }

    [Fact]
    public void AdminAddsAnAdministratorAndChangesItsNameAndPassword()
    {
        var b = Login();
        var url = "Admin/YX_AddMaster.aspx?EXC=XXX&YX_MID=" + AddAdmin(b, "ed7");
        b.Get(url);
        Assert.Contains("修改成功", b.PostBack(url, "Button2", ("Tb1", "ed8"), ("tb2", "pw1234"), ("tb3", "pw5678")));
        Assert.NotNull(Login("ed8", "pw5678").Cookie("adminlogin"));
    }

    [Fact]
    public void AdminFreezesAnAdministrator()
    {
        var b = Login();
        Assert.Contains("fz7</td><td>冻结", b.Get("Admin/YX_Setstat.aspx?YX_Stat=0&YX_MID=" + AddAdmin(b, "fz7")));
        Assert.Contains("登录用户名密码不正确", Login("fz7", "pw1234").Html);
    }

    [Fact]
    public void PermissionsAreSetAndEnforced()
    {
        var b = Login();
        var url = "Admin/YX_MangerDiction.aspx?YX_MID=" + AddAdmin(b, "pm7");
        Assert.Contains("页面执行时间", b.Get(url));
        Assert.Contains("操作成功", b.PostBack(url, "Button1", ("CheckBox1", "on")));
        var p = Login("pm7", "pw1234");
        Assert.Equal("1|0|0|0|0|0|0|0|0", p.Cookie("adminlogin", "yx_diction"));
        Assert.Contains("你没有权限查看", p.Get("Admin/YX_SystemMaster.aspx"));
        Assert.DoesNotContain("添加管理员", p.Html);
        Assert.DoesNotContain("你没有权限查看", b.Get("Admin/YX_SystemMaster.aspx"));
    }

    [Fact]
    public void AdminBrowsesAndDeletesUploadedImages()
    {
        var dir = Path.Combine(Site.Root, "web", "YX_UpFile", "T7");
        Directory.CreateDirectory(dir);
        for (int i = 0; i < 21; i++) File.WriteAllText(Path.Combine(dir, i + ".gif"), "");
        try
        {
            var b = Login();
            foreach (var shipped in new[] { "Small", "User_Logo", "Usercard" })
            {
                Assert.Contains("上传的图片文件管理", b.Get("Admin/ManageImage.aspx?dir=" + shipped));
            }
            Assert.Contains("一共有:21张图片信息,每页显示20张,一共2页", b.Get("Admin/ManageImage.aspx?dir=T7"));
            Assert.Contains("第21张至第21张", b.Get("Admin/ManageImage.aspx" + Regex.Match(b.Html, "<a href=(\\?ano=[^>]*)>下一页").Groups[1].Value));
            var file = Regex.Match(b.Html, "name=delname value=([^>]*)>").Groups[1].Value;
            Assert.Contains("一共有:20张", b.Get("Admin/ManageImage.aspx?dir=T7&delname=," + file));
            Assert.False(File.Exists(file));
            Assert.Contains("删除&lt;b&gt;a.gif文件时出错", b.Get("Admin/ManageImage.aspx?dir=T7&id=<b>a.gif"));
            Assert.Contains("删除&lt;b&gt;a.gif文件时出错", b.Get("Admin/ManageImage.aspx?dir=T7&delname=,<b>a.gif"));
        }
        finally { Directory.Delete(dir, true); }
    }
}
