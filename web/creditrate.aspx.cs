/*
 * Shows a member's rating statistics and rating list for the userid request value, which Page_Load
 * reduces to digits only before anything else runs. bind fills the rating counters through
 * repeated js count queries and turns them into totals and good or bad percentages. It stores two
 * HTML tables in the shared sb buffer, which s later writes, so s must run after bind. chax binds
 * the DataG grid to a rating list chosen by the action, cerdit and data request values, and mr
 * writes dropdowns for the same cerdit and data codes. The remaining methods return single values
 * or HTML fragments from further lookups.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;
using System.Text;
using Discuz.Forum;
using Discuz.Common;
using Discuz.Config;
using System.Data.SqlClient;
public partial class creditrate : System.Web.UI.Page
{
    #region Variable

    /// <summary>
    /// Single query helper shared by every method on the page.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    public DrabeTra_CMS Cms = new DrabeTra_CMS();
    /// <summary>
    /// Holds the two rating tables that bind builds and s writes; mr uses its own local builder, so
    /// it never touches this one.
    /// </summary>
    private StringBuilder sb = new StringBuilder();
    /// <summary>
    /// sgoodida, smiida and sporida hold the good, neutral and bad counts of type-1 ratings
    /// (yx_selltype '1') from the last 7 days.
    /// </summary>
    public int sgoodida = 0;//好评
    public int smiida = 0;//中评
    public int sporida = 0;//差评
    /// <summary>
    /// Same last-7-day counts for type-2 ratings.
    /// </summary>
    public int goodida = 0;//好评
    public int miida = 0;//中评
    public int porida = 0;//差评
    /// <summary>
    /// Type-1 counts from 7 to 30 days ago, leaving out the last week.
    /// </summary>
    public int ysgoodida = 0;//好评
    public int ysmiida = 0;//中评
    public int ysporida = 0;//差评
    /// <summary>
    /// Type-2 counts from 7 to 30 days ago.
    /// </summary>
    public int ygoodida = 0;//好评
    public int ymiida = 0;//中评
    public int yporida = 0;//差评
    /// <summary>
    /// Type-1 counts from 30 to 180 days ago.
    /// </summary>
    public int lsgoodida = 0;//好评
    public int lsmiida = 0;//中评
    public int lsporida = 0;//差评
    /// <summary>
    /// Type-2 counts from 30 to 180 days ago.
    /// </summary>
    public int lgoodida = 0;//好评
    public int lmiida = 0;//中评
    public int lporida = 0;//差评
    /// <summary>
    /// yx_credit and yx_bcredit of the user, shown beside the seller and buyer headings.
    /// </summary>
    public int cerdit = 0;
    public int bcredit = 0;
    /// <summary>
    /// Page_Load replaces this default with the raw action value, which is null when the request
    /// has none.
    /// </summary>
    public string ids = "1";
    /// <summary>
    /// After Page_Load this holds digits only, or empty, or null when absent. It is concatenated
    /// directly into every query, quoted in some and bare in others.
    /// </summary>
    public string userid = "";
    /// <summary>
    /// Percentage strings built by bind. sgoodage and sporage are for type 1, goodage and poage are
    /// for type 2, and each is '0.00%' when the matching all-time total is zero.
    /// </summary>
    public string sgoodage;
    public string sporage;
    public string goodage;
    public string poage;
    /// <summary>
    /// sum1, sum3 and sum5 total the three type-1 counts for the week, 7 to 30 day and 30 to 180
    /// day bands. sum7 to sum9 are the all-time type-1 good, neutral and bad counts, and sum10 is
    /// their total. sum2, sum4, sum6 and sum11 to sum14 are the same for type 2. As floats they
    /// make the percentage division in bind non-integer.
    /// </summary>
    public float sum1 = 0;
    public float sum2 = 0;
    public float sum3 = 0;
    public float sum4 = 0;
    public float sum5 = 0;
    public float sum6 = 0;
    public float sum7 = 0;
    public float sum8 = 0;
    public float sum9 = 0;
    public float sum10 = 0;
    public float sum11 = 0;
    public float sum12 = 0;
    public float sum13 = 0;
    public float sum14 = 0;
    #endregion

    /// <summary>
    /// userid must be cleaned before bind and chax run, because both put it into SQL text.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        ids = Request["action"];
        userid = Request["userid"];
        // Only an all-digit userid is kept and any other value becomes empty. A missing one stays
        // null, which concatenates into the SQL as empty text.
        if (userid != null && !System.Text.RegularExpressions.Regex.IsMatch(userid, "^[0-9]+$"))
        {
            userid = "";
        }

        bind();

        string action = "";
        action = Request["action"];

        chax();

        // Echoes the action value into HiddenField1 so that it is posted back with the form.
        HiddenField1.Value = action;
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    public void bind()
    {
        string sql = "";
        // Each js call counts one rating type (1 here) and one rating word in one band. 7 means
        // the last week, (30, 7) means 7 to 30 days ago, (180, 30) means 30 to 180 days ago, and
        // 360 means no date limit at all.
        sgoodida = js(1, "好评", 7, 0);//好评
        ysgoodida = js(1, "好评", 30, 7);//好评
        lsgoodida = js(1, "好评", 180, 30);//好评
        sum7 = js(1, "好评", 360, 0);//好评

        smiida = js(1, "中评", 7, 0);//中评
        ysmiida = js(1, "中评", 30, 7);//中评
        lsmiida = js(1, "中评", 180, 30);//中评
        sum8 = js(1, "中评", 360, 0);//中评

        sporida = js(1, "差评", 7, 0);//差评
        ysporida = js(1, "差评", 30, 7);//差评
        lsporida = js(1, "差评", 180, 30);//差评
        sum9 = js(1, "差评", 360, 0);//差评

        // A band total adds that band's good, neutral and bad counts; for example, 4 good, 1
        // neutral and 0 bad in the last week give sum1 = 5.
        sum1 = sgoodida + smiida + sporida;
        sum3 = ysgoodida + ysmiida + ysporida;
        sum5 = lsgoodida + lsmiida + lsporida;
        sum10 = sum7 + sum8 + sum9;
        // Avoids dividing by zero when the user has no type-1 ratings. Otherwise the shares come
        // from float sums; for example, sum7 = 45 and sum10 = 60 give 75 before Cms.C1Round rounds
        // it to 2 places.
        if (sum10 != 0)
        {
            sgoodage = Convert.ToString(Cms.C1Round((double)(sum7 / sum10 * 100), 2)) + "%";
            sporage = Convert.ToString(Cms.C1Round((double)(sum9 / sum10 * 100), 2)) + "%";
        }
        else
        {
            sgoodage = "0.00%";
            sporage = "0.00%";
        }
        // The same twelve counts for rating type 2, feeding the buyer table below.
        goodida = js(2, "好评", 7, 0);//好评
        ygoodida = js(2, "好评", 30, 7);//好评
        lgoodida = js(2, "好评", 180, 30);//好评
        sum11 = js(2, "好评", 360, 0);//好评

        miida = js(2, "中评", 7, 0);//中评
        ymiida = js(2, "中评", 30, 7);//中评
        lmiida = js(2, "中评", 180, 30);//中评
        sum12 = js(2, "中评", 360, 0);//中评

        porida = js(2, "差评", 7, 0);//差评
        yporida = js(2, "差评", 30, 7);//差评
        lporida = js(2, "差评", 180, 30);//差评
        sum13 = js(2, "差评", 360, 0);//差评

        sum2 = goodida + miida + porida;
        sum4 = ygoodida + ymiida + yporida;
        sum6 = lgoodida + lmiida + lporida;
        sum14 = sum11 + sum12 + sum13;

        // Same zero guard for the type-2 percentages.
        if (sum14 != 0)
        {
            goodage = Convert.ToString(Cms.C1Round((double)(sum11 / sum14 * 100), 2)) + "%";
            poage = Convert.ToString(Cms.C1Round((double)(sum13 / sum14 * 100), 2)) + "%";
        }
        else
        {
            goodage = "0.00%";
            poage = "0.00%";
        }

        // Both credit values are read with userid quoted as a string literal.
        sql = "select yx_credit from YX_UserInfo where yx_userid='" + userid + "'";
        cerdit = Exc_sql.YX_Execint(sql);

        sql = "select yx_bcredit from YX_UserInfo where yx_userid='" + userid + "'";
        bcredit = Exc_sql.YX_Execint(sql);

        // 卖家信用
        sb.Append(@" <table id=TABLE1 border=0 cellpadding=0 cellspacing=0 width=100%>
                    <tr align=middle>
                        <td align=left class=b height=36>
                            <img src=images/browseshop_pic_human.gif />
                            <img src=images/browseshop_pic_arrowright.gif /> 卖家信用度
                            <span style=color: #1835d1>" + cerdit.ToString() + "</span></td>" +
                           " <td align=right style=color: #1835d1>\r\n                            好评率:<span class=font_orange>" +
                            sgoodage + "</span> &nbsp;差评率:" + sporage + "</td>"
                        );

        // Header row of the seller table and the start of the last-week row. The counts appended
        // next fill its cells in good, neutral, bad, total order, and each later row repeats that
        // order.
        sb.Append(@"</tr>
                </table>
                   <table  cellpadding=0 cellspacing=1 bgcolor=#CCCCCC class=line_border width=100%>
                    <tr align=middle bgcolor=#EFEFEF>
                        <td class=line_solid>
                            &nbsp;</td>
                        <td class=line_solid>
                            <strong><font color=#ff0000>&nbsp;<img src=images/rate_good.gif style=width: 20px />好评
" +
                            "\r\n" +

                        @"</font></strong></td>
                        <td class=line_solid>
                            &nbsp;<img src=images/rate_normal.gif style=width: 20px ><strong><font color=#7dc818>中
" +
                        "\r\n" +
                        @"评</font></strong></td>
                        <td class=line_solid>
                            &nbsp;<img src=images/rate_bad.gif style=width: 20px /><strong>差评</strong></td>
                        <td class=line_solid>
                            <strong>合计</strong></td>
                    </tr>
                    <tr align=middle>
                        <td align=left class=line_solid height=25 bgcolor=#F9F9F9>
                            <b>&nbsp; 过去1周</b></td>
                        <td class=line_solid  bgcolor=#ffffff>");

        sb.Append("<a ><span style=color: #1835d1>" + sgoodida.ToString() + "</span></a></td>");
        sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + smiida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + sporida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + sum1.ToString() + "</span></a></td>");
        // Row labelled as the past month, filled with the ys counts, which js computed for 7 to 30
        // days ago.
        sb.Append("</tr>\r\n                    <tr align=middle style=color: #1835d1>\r\n                        <td align=left class=line_solid  height=25 bgcolor=#F9F9F9>\r\n                            <b>&nbsp; 过去1个月</b></td>\r\n                        <td bgcolor=#ffffff class=line_solid>");
        sb.Append("<a><span style=color: #1835d1>" + ysgoodida.ToString() + "</span></a></td>");

        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + ysmiida.ToString() + "</span></a></td>");
        sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + ysporida.ToString() + "</span></a></td>");
        sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + sum3.ToString() + "</span></a></td>");

        // Row labelled as the past six months, filled with the ls counts for 30 to 180 days ago.
        sb.Append(" </tr>\r\n                    <tr align=middle style=color: #1835d1>\r\n                        <td align=left class=line_solid height=25 bgcolor=#F9F9F9>\r\n                            <b>&nbsp; 过去6个月</b></td>\r\n                        <td  bgcolor=#ffffff class=line_solid>\r\n                            <a><span style=color: #1835d1>" + lsgoodida.ToString() + "</span></a></td>");
        sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + lsmiida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + lsporida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + sum5.ToString() + "</span></a></td>");

        // The totals row uses the all-time counts sum7 to sum10, not a sum of the band rows above.
        sb.Append(" </tr>\r\n                    <tr align=middle style=color: #1835d1>\r\n                        <td align=left class=line_solid height=25 style=height: 16px bgcolor=#F9F9F9>\r\n                            <b>&nbsp; 评价总数</b></td>\r\n                        <td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n                            " + sum7.ToString() + "</td>");
        sb.Append("<td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n                            " + sum8.ToString() + "</td>");
        sb.Append("<td  bgcolor=#ffffff class=line_solid style=height: 16px>\r\n                            " + sum9.ToString() + "</td>");
        sb.Append(" <td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n                           " + sum10.ToString() + "</td>");
        // Buyer heading row, showing bcredit and the type-2 percentages.
        sb.Append("</tr>\r\n                </table>\r\n                <table border=0 cellpadding=0 cellspacing=0 width=100%>\r\n                    <tr align=middle>\r\n                        <td align=left class=b height=36>\r\n                            &nbsp;<img src=images/browseshop_pic_human.gif />\r\n                            <img src=images/browseshop_pic_arrowleft.gif /> 买家信用度\r\n" +
                                   "\r\n" +
                        @"                            <a >
                                <span style=color: #1835d1>" + bcredit.ToString() + "</span></a></td>" +
                                    "<td align=right style=color: #1835d1>\r\n                            好评率:<span class=font_orange>" + goodage + "</span> &nbsp;差评率:" + poage + "</td>"
                        );
        // Buyer table, laid out like the seller table but filled from the type-2 fields.
        sb.Append(" </tr>\r\n                </table>\r\n                <table  cellpadding=0 cellspacing=1 bgcolor=#CCCCCC  class=line_border width=100% style=height: 132px>\r\n                    <tr align=middle  bgcolor=#efefef>\r\n                        <td class=line_solid>\r\n                            &nbsp;</td>\r\n                        <td class=line_solid>\r\n                            <strong><font color=#ff0000>\r\n" +
                                      "                                <img src=images/rate_good.gif  style=width: 18px; height: 20px />好评\r\n" +
                                   "\r\n" +
                            "</font></strong></td>\r\n                        " +
                        @"<td class=line_solid>
                            &nbsp;<img src=images/rate_normal.gif style=width: 20px /><strong><font color=#7dc818>中
" +
                               "\r\n" +
                                @"评</font></strong></td>
                        <td class=line_solid style=text-align: left>
                            <strong>
                                <img src=images/rate_bad.gif style=width: 20px />差评</strong></td>
                        <td class=line_solid>
                            <strong>合计</strong></td>
                    </tr>
                    <tr align=middle>
                        <td align=left height=25  bgcolor=#F9F9F9 class=line_solid>
                            <b>&nbsp; 过去1周</b></td>
                        <td class=line_solid bgcolor=#ffffff>
                            <span class=font_blue><a ><span style=color: #1835d1>
                                " + goodida.ToString() + "</span></a> </span>"
                         );
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + miida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + porida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + sum2.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                    </tr>\r\n                    <tr align=middle>\r\n                        <td align=left bgcolor=#F9F9F9 height=25 class=line_solid>\r\n                            <b>&nbsp; 过去1个月</b></td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + ygoodida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + ymiida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a><span style=color: #1835d1>\r\n                                " + yporida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + sum4.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                    </tr>\r\n                    <tr align=middle>\r\n                        <td align=left  bgcolor=#F9F9F9 height=25 class=line_solid>\r\n                            <b>&nbsp; 过去6个月</b></td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                 " + lgoodida.ToString() + "</span></a> </span>");
        sb.Append("</td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                               " + lmiida.ToString() + "</span></a> </span>");
        sb.Append("</td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + lporida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + sum6.ToString() + "</span></a> </span>");
        // Buyer totals row from the all-time counts sum11 to sum14.
        sb.Append(" </td>\r\n                    </tr>\r\n                    <tr align=middle>\r\n                        <td align=left  bgcolor=#F9F9F9 height=25 class=line_solid style=height: 20px>\r\n                            <b>&nbsp; 评价总数</b></td>\r\n                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n                            <span class=font_blue>" + sum11.ToString() + "</span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n                            <span class=font_blue>" + sum12.ToString() + "</span>");
        sb.Append("  </td>\r\n                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n                            <span class=font_blue>" + sum13.ToString() + "</span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n                            <span class=font_blue>" + sum14.ToString() + "</span>");
        sb.Append(" </td>\r\n                    </tr>\r\n                </table>");
    }


    /// <summary>
    /// 得到右上角的二类模块
    /// </summary>
    /// <returns></returns>
    public string getuserinfo()
    {

        // userid is inserted bare here, so the query depends on it being the digits left by
        // Page_Load.
        string welcome = "select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid;
        SqlDataReader ReadWelcome = Exc_sql.Re_dr(welcome);
        string result = "";
        string url = "";
        try
        {
            // With no matching user the method returns an empty string.
            if (ReadWelcome.Read())
            {
                // A QQ contact link from Cms.dis_userQQ is added only when yx_userqq is non-empty;
                // otherwise that cell stays empty.
                if (ReadWelcome["yx_userqq"].ToString() != null && ReadWelcome["yx_userqq"].ToString() != "")
                {
                    url = Cms.dis_userQQ(ReadWelcome["yx_user"].ToString());
                }
                result = "<table width=\"100%\"><tr><td width=\"40%\" align=\"right\">会员昵称：</td><td width=\"60%\" align=\"left\">";
                // Nickname and user name are HTML-encoded before going into the title, link and
                // text, while the login and registration times below are written as returned.
                result += "<A title=\"" + HttpUtility.HtmlEncode(ReadWelcome["YX_Nickname"].ToString()) + "\" href=\"infouser.aspx?uin=" + HttpUtility.HtmlEncode(ReadWelcome["yx_user"].ToString()) + "\" target=_blank>" + HttpUtility.HtmlEncode(ReadWelcome["YX_Nickname"].ToString()) + " </A></td></tr>" +
                    "<tr><td align=\"right\">咨询会员：</td><td align=\"left\">" + url + "</td></tr>";
                result += "<tr><td align=\"right\">最近登录：</td><td align=\"left\">" + ReadWelcome["yx_logintime"].ToString() +
                    "</td></tr><tr><td align=\"right\">注册时间：</td><td align=\"left\">" + ReadWelcome["YX_Regtime"].ToString() + "</td></tr>";
                // The ID badge appears only when YX_Authentication is 1; any other value shows the
                // not-verified text.
                if (ReadWelcome["yx_sfzpic"] != null && Convert.ToInt32(ReadWelcome["YX_Authentication"]) == 1)
                {
                    result += "<tr><td align=\"right\">认证信息：</td><td align=\"left\"><img alt='身份证认证' src=images/idcard.gif></td></tr>";
                }
                else
                {
                    result += "<tr><td align=\"right\">认证信息：</td><td align=\"left\">暂未认证</td></tr>";
                }
                result += "</table>";
            }
        }
        catch (Exception error)
        {
            // Rethrows with the same message, keeping the original exception as the inner
            // exception.
            throw new Exception(error.Message, error);
        }
        finally
        {
            // The reader is closed on every path, including when building the HTML throws.
            ReadWelcome.Close();
            ReadWelcome.Dispose();
        }
        return result;
    }

    /// <summary>
    /// 调用二类代码
    /// </summary>
    /// <param name="labelname"></param>
    /// <returns></returns>
    public string getcmslabel(string labelname)
    {
        // Looks up the label's code for the current template. Single quotes in the name are
        // doubled so it stays one SQL string literal, and a null name is treated as empty.
        SqlDataReader ReadModCms = Exc_sql.Re_dr("select yx_modcmscode from YX_ModCms where YX_TemplateType=" + Cms.TemplateID() + " and yx_modcmsname='" + (labelname ?? "").Replace("'", "''") + "'");
        string result = "";
        if (ReadModCms.Read())
        {
            result = ReadModCms["yx_modcmscode"].ToString();
        }
        // When no row matches, the empty result still passes through both tag steps below.
        ReadModCms.Close();
        result = Cms.ReplaceHtmlTag(result);
        result = Cms.GetStaticTag(result);
        return result;
    }

    public void chax()
    {
        // Maps action 1 to 4 onto cfs. Any other or missing action leaves cfs at 0, which falls to
        // the same query as action 1.
        string action = "";
        int cfs = 0;
        action = Request["action"];
        if (action == "1")
        {
            cfs = 1;
        }
        else if (action == "2")
        {
            cfs = 2;
        }
        else if (action == "3")
        {
            cfs = 3;
        }
        else if (action == "4")
        {
            cfs = 4;
        }
        string sql = null;
        string cond = "";
        string pj = "";
        string data = "";
        string cerdit = "";
        // cerdit and data default to empty, which selects no rating filter and no date filter
        // below.
        if (Request["cerdit"] != null)
        {
            cerdit = Request["cerdit"].ToString();
        }
        if (Request["data"] != null)
        {
            data = Request["data"].ToString();
        }
        //评价条件
        if (cerdit == "7")
        {
            // Code 7 means all ratings and adds no filter, while 14, 21 and 30 select good,
            // neutral and bad, matching the options mr writes. Any other value also adds no
            // filter.
            cond = "";
        }
        else if (cerdit == "14")
        {
            cond = "and s.yx_pjtype='好评'";
        }
        else if (cerdit == "21")
        {
            cond = "and s.yx_pjtype='中评'";
        }
        else if (cerdit == "30")
        {
            cond = "and s.yx_pjtype='差评'";
        }

        //时间条件
        if (data == "7")
        {
            // Date codes 7, 14 and 21 keep the last 7, 30 and 180 days, matching mr's second
            // dropdown, and other values leave the date open. getdate()-n subtracts n days.
            pj = "and yx_selldate>getdate()-7";
        }
        else if (data == "14")
        {
            pj = "and yx_selldate>getdate()-30";
        }
        else if (data == "21")
        {
            pj = "and yx_selldate>getdate()-180";
        }

        // Queries 1 and 3 match rows where the user is yx_selluserid and list the yx_userid party
        // as 评价人. Queries 2 and 4 match rows where the user is yx_userid and list the
        // yx_selluserid party as 被评价人. Actions 1 and 4 use yx_selltype '2', and actions 2 and 3
        // use '1'.
        if (cfs == 1)
        {
            sql = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_selluserid='" + userid + "'" + cond + pj;

        }
        else if (cfs == 2)
        {
            sql = "select p.YX_ProductName as 商品,u.YX_User as 被评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_selluserid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='1' and s.yx_userid='" + userid + "'" + cond + pj;
        }
        else if (cfs == 3)//买家评价
        {
            sql = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as  评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='1' and s.yx_selluserid='" + userid + "'" + cond + pj;
        }
        else if (cfs == 4)
        {
            sql = "select p.YX_ProductName as 商品,u.YX_User as 被评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_selluserid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_userid='" + userid + "'" + cond + pj;
        }
        else
        {
            sql = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_selluserid='" + userid + "'" + cond + pj;

        }
        if (sql != "")
        {
            // The grid is bound directly to a data reader, so the connection is opened first and
            // closed only after DataBind has read every row.
            Exc_sql.Open();
            DataG.Dispose();
            DataG.DataSource = Exc_sql.Re_dr(sql);
            DataG.DataBind();
            Exc_sql.Close();
        }
    }

    /// <summary>
    /// 輸出該CONTROL的HTML碼
    /// </summary>
    public void s()
    {

        // Writes the tables that bind stored in sb, so it shows nothing if it runs before bind.
        Response.Write(sb.ToString());
    }

    /// <summary>
    /// 显示排序栏
    /// </summary>
    public void mr()
    {
        // A local builder, separate from the field of the same name, so the rating tables are left
        // untouched.
        StringBuilder sb = new StringBuilder();
        string cerdit = "";
        string data = "";
        if (Request["cerdit"] != null)
        {
            cerdit = Request["cerdit"].ToString();
        }
        if (Request["data"] != null)
        {
            data = Request["data"].ToString();
        }
        sb.Append("<select  id=cerdit name=cerdit class=select_span onchange=\"sub();\">");
        // A missing or unknown cerdit reaches the else branch, which preselects all ratings (7),
        // the same as code 7.
        if (cerdit == "7")
        {
            sb.Append("<option value=7 selected>所有评价</option> <option value=14>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
        }
        else if (cerdit == "14")
        {
            sb.Append("<option value=7 >所有评价</option> <option value=14 selected>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
        }
        else if (cerdit == "21")
        {
            sb.Append("<option value=7 >所有评价</option> <option value=14 >只看好评</option> <option value=21 selected>只看中评</option><option value=30>只看差评</option></select>");
        }
        else if (cerdit == "30")
        {
            sb.Append("<option value=7 >所有评价</option> <option value=14 >只看好评</option> <option value=21 >只看中评</option><option value=30 selected>只看差评</option></select>");
        }
        else
        {
            sb.Append("<option value=7 selected>所有评价</option> <option value=14>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
        }

        // Likewise, any data value other than 14 or 21 preselects the one-week option.
        if (data == "7")
        {
            sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 selected>一周以内</option><option value=14>一个月以内</option><option value=21 >六个月以内</option></select>");
        }
        else if (data == "14")
        {
            sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 >一周以内</option><option value=14 selected>一个月以内</option><option value=21 >六个月以内</option></select>");
        }
        else if (data == "21")
        {
            sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 >一周以内</option><option value=14>一个月以内</option><option value=21 selected >六个月以内</option></select>");
        }
        else
        {
            sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 selected>一周以内</option><option value=14>一个月以内</option><option value=21 >六个月以内</option></select>");
        }




        // The markup goes inside a single-quoted script string, which works only because it
        // contains no single quotes. The page needs an element with id mr for the script to fill.
        string myinnerhtml = "<script language=javascript>document.getElementById('mr').innerHTML='" + sb.ToString() + "';</script>";
        Response.Write(myinnerhtml.ToString());
    }

    /// <summary>
    /// 计算已评价次数
    /// </summary>
    /// <returns></returns>
    public int countpinjia()
    {
        // Adds two counts of orders with yx_orderstart = 5. The first counts orders where the user
        // is yx_userid and yx_ispj2 is not 1, and the second counts orders where the user is
        // yx_reuserid and yx_ispj is not 1. Rows whose flag is NULL fail the <> test and are not
        // counted.
        int CountPinjia = Exc_sql.YX_Execint("select count(*) from yx_orderform where yx_userid=" + userid + " and yx_orderstart=5 and yx_ispj2<>1")
            + Exc_sql.YX_Execint("select count(*) from yx_orderform where yx_reuserid=" + userid + " and yx_orderstart=5 and yx_ispj<>1");

        return CountPinjia;
    }

    /// <summary>
    /// 计算信用数
    /// </summary>
    /// <param name="usertype">用户类型</param>
    /// <param name="pjtype">评价类型</param>
    /// <param name="days">周期时间</param>
    /// <param name="xcdays">排除周期时间（主要用于计算月度评价）</param>
    /// <returns></returns>
    public int js(int usertype, string pjtype, int days, int xcdays)
    {
        string strsql = "";
        int value = 0;
        if (days == 7)
        {
            // days 7 counts the last week and ignores xcdays.
            strsql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
        }
        else if (days == 360)
        {
            // days 360 drops the date test entirely, so it counts every rating of that kind.
            strsql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + userid + "'";
        }
        else
        {
            // Any other days counts rows within days but not within xcdays; for example, (30, 7)
            // gives ratings from 7 to 30 days ago. Every shape filters on yx_selluserid, whichever
            // usertype is asked for.
            strsql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'" + " and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
        }
        value = Exc_sql.YX_Execint(strsql);
        return value;
    }

    /// <summary>
    /// 获取网站名称
    /// </summary>
    /// <returns></returns>
    public string SetUrl()
    {
        // Returns whatever System_Title gives, using a new SolsaLio_DB on each call.
        SolsaLio_DB YX_DB = new SolsaLio_DB();
        string strValue = YX_DB.System_Title();
        return strValue;
    }
}
