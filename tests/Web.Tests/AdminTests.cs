using Xunit;

[Collection("site")]
public class AdminTests
{
    [Fact]
    public void HelpPageShowsItsTextInAnyLetterCase()
    {
        var b = new Browser();
        Assert.Contains("频道管理", b.Get("Admin/YX_readme.aspx"));
        Assert.Contains("频道管理", b.Get("admin/yx_readme.aspx"));
    }
}
