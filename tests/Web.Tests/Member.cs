using System;

// Members made through the real pages: SignUp registers a new unique member (password Member.Password) on a browser
// that is not logged in; LogIn posts the storefront login form and leaves the member cookie YXShopUser in the browser.
public static class Member
{
    public const string Password = "pass123";

    public static string SignUp(Browser b)
    {
        var name = "m" + Guid.NewGuid().ToString("N").Substring(0, 10);
        b.Get("VipUser/VipReg.aspx");
        b.Post("VipUser/VipReg.aspx?Action=Add", ("vipname", name), ("vippassword", Password), ("nickname", name), ("vipemail", name + "@localhost"),
            ("vippwdquestion", "q"), ("vippwdanswer", "a"), ("vipqq", "1"), ("prov", "0"), ("city", "0"));
        if (!b.Html.Contains(name)) throw new Exception("registration failed: " + b.Html);
        return name;
    }

    public static void LogIn(Browser b, string name, string password)
    {
        b.Post("login.aspx", ("Yx_vipName", name), ("Yx_vipPassword", password));
        if (b.Cookie("YXShopUser", "CH_userid") == null) throw new Exception("login failed: " + b.Html);
    }
}
