/*
 * Handles three actions chosen by the falg request value. It adds an e-mail address to
 * YX_Mailsubscribe, removes one, or saves a named mark for a product class in YX_Mark for the
 * logged-in user. Each branch validates its input, checks for an existing row with YX_Execint,
 * writes with Executesql and reports through Show_Msg. Strings placed inside SQL literals pass
 * through SqlText first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Text;

using DrabeTra;
using RALTAFEN.ProductPages;
public partial class Mailsubscribe : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    private System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

    string sql = "";
    string falg = "";

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil becomes
    /// O''Neil; null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        falg = Request["falg"];
        #region 添加邮箱订阅
        if (falg == "addmail")
        {
            if (Request["mai"] == null || Request["mai"] == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请填写邮箱");
                return;
            }
            else
            {
                Regex re = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
                if (!re.IsMatch(Request["mai"].ToString()))
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请填写正确的邮箱格式");
                    return;
                }
            }
            sql = "select * from YX_Mailsubscribe where yx_mail='" + SqlText(Request["mai"]) + "'";
            // The result is compared with 0 to decide whether the address is already subscribed.
            int count = Exc_sql.YX_Execint(sql);

            if (count == 0)
            {
                sql = "insert into YX_Mailsubscribe (yx_mail) values ('" + SqlText(Request["mai"]) + "')";
                Exc_sql.Executesql(sql);
                // No return follows here, but nothing else runs for addmail, since the pals block
                // needs a different falg.
                DrabeTra.DrabeTra_fc.Show_Msg("订阅成功", "default.aspx");
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("该邮箱已经订阅", "default.aspx");
            }
        }
        #endregion
        #region 退订邮箱
        else if (falg == "delmail")
        {

            if (Request["mai"] == null || Request["mai"] == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请填写邮箱");
                return;
            }
            else
            {
                Regex re = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
                if (!re.IsMatch(Request["mai"].ToString()))
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请填写正确的邮箱格式");
                    return;
                }
            }
            sql = "select * from YX_Mailsubscribe where yx_mail='" + SqlText(Request["mai"]) + "'";
            int count = Exc_sql.YX_Execint(sql);
            if (count != 0)
            {
                sql = "delete from YX_Mailsubscribe where yx_mail='" + SqlText(Request["mai"]) + "'";
                Exc_sql.Executesql(sql);
                DrabeTra.DrabeTra_fc.Show_Msg("退订成功", "default.aspx");
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("该邮箱无订阅", "default.aspx");
            }
        }
        #endregion
        #region 添加标记
        // A separate if rather than else-if; falg can equal only one value, so at most one block
        // runs.
        if (falg == "pals")
        {
            string outUrl = "";
            // Reads yx_openstart from the first YX_Product row; a value of 1 selects static shop
            // URLs below.
            int otype = Exc_sql.YX_Execint("select top 1 yx_openstart from YX_Product");

            if (Request["names"] == null || Request["names"] == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("标记不能为空");
                return;
            }
            // A missing cookie throws when indexed and is caught, so it gets the same login
            // message as a user id of 0.
            try
            {
                if (Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]) == 0)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请登陆！");
                    return;
                }
            }
            catch (Exception)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请登陆！");
                return;
            }
            int classid;
            // An absent or non-numeric classid becomes 0.
            int.TryParse(Request["classid"], out classid);
            sql = "select * from YX_Mark where yx_classid=" + classid + " and yx_userid=" + Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"])+ "";

            int count = Exc_sql.YX_Execint(sql);

            if (count == 0)
            {
                // Drops the first and last character of names, e.g. "[abc]" gives "abc"; the
                // length is taken from the untrimmed value.
                string mystr = Request["names"].ToString().Trim().Substring(1, Request["names"].ToString().Length - 2).ToString();
                DrabeTra.DrabeTra_fc.check_str1(mystr);
                if (otype == 1)
                {
                    // In static mode it also writes a document.write script linking url with name,
                    // both HTML-encoded and then JavaScript-encoded.
                    if (Request["url"] != null && Request["url"] != "" && Request["name"] != null && Request["name"] != "")
                        Response.Write("document.write('&nbsp;&nbsp;标记名称：<a href=\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Request["url"].ToString())) + "\">" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Request["name"].ToString())) + "</a>')");
                    outUrl = "shops/ShowProduct_" + Request["proid"] + ".html";
                }
                else
                {
                    // In dynamic mode it links to ShowProduct.aspx with the URL-encoded product
                    // id, the class list URL and the URL-encoded mark name.
                    outUrl = "ShowProduct.aspx?YX_MID=" + Server.UrlEncode(Request["proid"]) + "&url=Productlist.aspx?ClassId=" + Request["classid"] + "&name=" + Server.UrlEncode(mystr) + "";
                }
                // Stores user, class and name; the count check above keeps this to one mark per
                // user and class.
                sql = "insert into YX_Mark (yx_userid,yx_classid,yx_name) values (" + Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]) + "," + classid + ",'" + SqlText(mystr) + "')";
                Exc_sql.Executesql(sql);

                DrabeTra.DrabeTra_fc.Show_Msg("标记成功", outUrl);
                return;
            }
            else
                DrabeTra.DrabeTra_fc.Show_Msg("已经标记");
        }
        #endregion
    }
}
