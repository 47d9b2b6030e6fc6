using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The forum (issue 15): switched on in the database (no page sets YX_BBSOpen) for each test and off again after it.
[Collection("site")]
public class ForumTests : IDisposable
{
    readonly Site site;
    /// <summary>
    /// xUnit builds a new instance for every test, so the forum is on for exactly one test at a
    /// time. The shared Site and its database stay up between tests.
    /// </summary>
    public ForumTests(Site site) { this.site = site; Sql("update YX_WebInfo set YX_BBSOpen=1"); }
    public void Dispose() => Sql("update YX_WebInfo set YX_BBSOpen=0");

    // The first value sql gives on the site's database ("" for none).
    string Sql(string sql)
    {
        // The database path and the statement go in as arguments, so the statement needs no
        // quoting inside the script. The commit is what makes update statements stick. This needs
        // python3 on the PATH.
        var p = Process.Start(new ProcessStartInfo("python3", new[] { "-c", "import sqlite3,sys;c=sqlite3.connect(sys.argv[1]);r=c.execute(sys.argv[2]).fetchall();c.commit();print(r[0][0] if r else '')",
            Path.Combine(site.Run, "data", "yxshop.db"), sql }) { RedirectStandardOutput = true });
        // Output is read to the end before waiting, so a full pipe cannot block the child.
        var o = p.StandardOutput.ReadToEnd().Trim(); p.WaitForExit(); return o;
    }

    [Fact]
    public void S18RegisterLogInLogOut()
    {
        var b = new Browser();
        var name = Member.SignUp(b);
        // The joins give "" unless sign-up wrote the user, its fields and the newest-user
        // statistic. The cookie check below then fails.
        var uid = Sql($"select u.uid from dnt_users u join dnt_userfields f on f.uid=u.uid join dnt_statistics s on s.lastuserid=u.uid where u.username='{name}'");
        Member.LogIn(b, name, Member.Password);
        Assert.Equal(uid, b.Cookie("dnt", "userid"));
        Assert.Equal(name, Sql($"select username from dnt_online where olid={uid}"));
        b.Get("Default.aspx?Flag=LoginOut");
        Assert.Null(b.Cookie("dnt"));
        Assert.Equal("", Sql($"select olid from dnt_online where olid={uid}"));
    }

    [Fact]
    public void S18ForumRefusesAWrongPassword()
    {
        var b = new Browser();
        var name = Member.SignUp(b);
        // Only the forum's copy of the password changes. The storefront login still succeeds, but
        // the forum must refuse it and set no dnt cookie.
        Sql($"update dnt_users set password='other' where username='{name}'");
        Member.LogIn(b, name, Member.Password);
        Assert.Null(b.Cookie("dnt"));
        Assert.NotEqual("", Sql("select errcount from dnt_failedlogins"));
        Assert.Equal("", Sql($"select o.olid from dnt_online o join dnt_users u on u.uid=o.olid where u.username='{name}'"));
    }
}
