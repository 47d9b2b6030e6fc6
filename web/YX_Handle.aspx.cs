/*
 * Serves script for a product page, choosing output by the Falg request value and writing a
 * document.write call around JavaScript-encoded HTML. With the vote flag, it lists up to five
 * questions and answers: the product's publisher gets reply and delete links, and other visitors
 * get a question form or login prompt. With the record flag, it loads the product, sets its
 * sale-state fields, and writes the five newest orders or bids. Both run only on first load, and
 * only when the open flag from the first YX_Product row equals 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;

using RALTAFEN.Pages;
using RALTAFEN.ProductPages;

public partial class YX_Handle : System.Web.UI.Page
{
    /// <summary>
    /// Every query on this page runs through this single instance.
    /// </summary>
    DrabeTra.YX_sql exsql = new DrabeTra.YX_sql();  //数据操作
    DrabeTra.DrabeTra_CMS cm = new DrabeTra.DrabeTra_CMS(); //返回CMS发布的数据
    /// <summary>
    /// Page-state fields; the record branch sets yx_zt, comity, yx_num, YX_sj, YX_Proyxq, strxx,
    /// sysj, strgmfs, strgmfspic, Hope_gmfs, xxqk and Hope_xxjl, plus prospric for fixed-price
    /// items.
    /// </summary>
    public string proname1, probm, prodw, prowht, procon, YX_Bpic, YX_Spic, prospric, proxxcon, prodzpric, Dzstr, classname, Prokc, strgmfs, stryfdyf, strgmfspic, strsf, strcs, strbx, strpinpai, pinpai, strsx, strsxid, YX_sj, strxx, sysj, xxqk, proskin, yx_zffs, comity, num;
    public int classid, YXProyb, YX_Progmfs, YX_Proyfdyf, yx_sf, yx_cs, YXviewnum, userid, YX_Probx, YX_Prohp, YX_cSendType, YX_Proyxq, skinid, yx_zt, yx_num;
    public double YX_Propy, YX_Prokd;
    public int kcnum, endnum;
    public string Hope_gmfs, Hope_xxjl, Lab;
    protected void Page_Load(object sender, EventArgs e)
    {
        string ID = Request["YX_ID"];//获得商品的ID
        int proid = 0; //商品ID的数值形式,用于查询
        // TryParse leaves proid at 0 for a missing or non-numeric ID, so the queries that use
        // proid look up product 0 rather than failing.
        int.TryParse(ID, out proid);
        string falg = Request["Falg"]; //获得此次调用方式标志
        // The publisher's user ID, compared with the cookie user below to decide ownership; this
        // local hides the userid field.
        int userid = exsql.YX_Execint("select yx_userid from yx_product where yx_id=" + proid); //商品发布者的用户ID
        if (!IsPostBack)
        {
            int sessionuserid = 0;
            // Without a login cookie sessionuserid stays 0, which the question section treats as
            // an anonymous visitor.
            if (Request.Cookies[ProductCMS.GetCookieName()] != null)
            {
                sessionuserid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
                string sessionusername = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]);
            }
            // Any value other than 1 makes the page write nothing for either flag.
            if ((exsql.YX_Execint("select top 1 yx_openstart from YX_Product")) == 1)
            {

                #region 提问回答区
                if (falg == "{$Hope_Vote$}")
                {
                    string sql5 = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + proid + " and yx_voidtype=1 ";
                    // The owner sees all questions, answered or not; other viewers see only those
                    // with a non-empty reply. Both lists are newest reply first.
                    if (sessionuserid == userid)
                    {
                        sql5 = sql5 + " order by yx_voidhftime desc";
                    }
                    else
                    {
                        sql5 = sql5 + " and yx_hfcontent<>'' order by yx_voidhftime desc";
                    }
                    #region 提问及回答区 实例化
                    SqlDataReader readerhf = exsql.Re_dr(sql5);             
                    System.Text.StringBuilder builder = new System.Text.StringBuilder(); //实例化字符串构造函数
                    int num_1 = 0;
                    string Color = "";
                    #endregion
                    try
                    {
                        while (readerhf.Read())
                        {
                            // Rows alternate background: rows 0, 2, 4 are white and rows 1, 3
                            // light grey.
                            if (num_1 % 2 == 0)
                            {
                                Color = "#ffffff";
                            }
                            else
                            {
                                Color = "#F8F8F8";
                            }

                            // The user name is URL-encoded inside the link and HTML-encoded as
                            // text; question and answer text below are HTML-encoded too.
                            builder.Append("<table width=100% border=0 bgcolor=" + Color + "><tr><td align=left><a href=../infouser.aspx?uin=" + HttpUtility.UrlEncode(readerhf["yx_user"].ToString()) + ">" + HttpUtility.HtmlEncode(readerhf["yx_user"].ToString()) + "</a></td><td width=130>");
                            if (sessionuserid == userid) //如果商品是自己的,加回复连接删除连接
                            {
                                // An unanswered question gets both reply and delete links, and an
                                // answered one only the delete link.
                                if (readerhf["yx_hfContent"].ToString() == "")
                                {
                                    builder.Append("<a href=../yx_provotere.aspx?proid=" + proid + "&voteid=" + Convert.ToInt32(readerhf["yx_id"]) + "><img border=0 src=../images/comm_btn_reply.gif></a>&nbsp;<a href=../yx_provotere.aspx?Action=del&proid=" + proid + "&voteid=" + Convert.ToInt32(readerhf["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");
                                }
                                else
                                {
                                    builder.Append("<a href=../yx_provotere.aspx?Action=del&proid=" + proid + "&voteid=" + Convert.ToInt32(readerhf["yx_id"]) + " ><img src=../images/comm_btn_delete.gif></a>");
                                }
                            }
                            builder.Append("</td></tr><tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(readerhf["yx_votecontent"].ToString()) + "</td><td width=130 style=color:#959595>[" + readerhf["yx_votetiem"] + "]</td></tr>");
                            builder.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(readerhf["yx_hfContent"].ToString()) + "</td><td width=130 style=color:#959595>[" + readerhf["yx_voidhftime"] + "]</td></tr></table>");
                            num_1++;
                        }
                        // A non-owner with ID 0 gets a login prompt; a logged-in non-owner gets a
                        // form posting to ShowProduct.aspx with the product ID and publisher ID as
                        // hidden fields.
                        if (sessionuserid != userid)//如果商品不是自己的则出现"我来提问"的表单
                        {
                            if (sessionuserid == 0)
                            {
                                builder.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给店主留言 :)");
                            }
                            else
                            {
                                builder.Append("<form action=../ShowProduct.aspx method=post><input type=hidden name=YX_MID value=" + proid + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action>"
                                + "<TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");
                                builder.Append("<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：（字数在2~120之间）</TD><TD align=right></TD></TR>"
                                + "<TR><TD align=middle colSpan=2><DIV id=hide_msg></DIV>"
                                + "<TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD></TR>"
                                + "<TR><TD height=24 colspan=2 align=center><INPUT type=submit value= 确　定  name=Submit><INPUT type=reset value= 清　空  name=Submit></TD></TR></TBODY></TABLE></Form>");
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // An exception while reading is discarded by the empty catch, so whatever
                        // was built so far is still written below, and the reader is closed either
                        // way.
                        readerhf.Close();
                        readerhf.Dispose();
                    }
                    // JavaScript string encoding keeps the markup valid inside the single-quoted
                    // literal, so the response runs as script that inserts it.
                    Response.Write("document.write('" + HttpUtility.JavaScriptStringEncode(builder.ToString()) + "')");
                }
                #endregion

                #region 成交记录产地
                if (falg == "{$Hope_xxjl$}")
                {
                    // updatepaipai runs before SelectPro, so the product values read below reflect
                    // any change it makes.
                    SolsaLio_Product product = new SolsaLio_Product();
                    product.updatepaipai();
                    // Unlike the TryParse above, Convert.ToInt32 throws on a non-numeric ID.
                    product.SelectPro(Convert.ToInt32(ID));
                    yx_zt = product.YXsj;
                    comity = product.comitys;
                    yx_num = product.yx_num;
                    YX_sj = product.addsj;//发布时间
                    YX_Proyxq = product.YXProyxq; //有效期
                    // The end time is the publish time plus the validity value in days; with a
                    // validity of 7, a product published at noon ends at noon seven days later.
                    DateTime dt = Convert.ToDateTime(YX_sj);
                    DateTime dtjs = dt.AddDays(Convert.ToDouble(YX_Proyxq));
                    DateTime dtnow = System.DateTime.Now;
                    dtjs.Subtract(dtnow);
                    strxx = strxx + " <LI><B>开始时间：</B>" + YX_sj + "</LI>";
                    strxx = strxx + " <LI><B>结束时间：</B>" + dtjs.ToString() + "</LI>";
                    // daods from Getprosj feeds the countdown script and the sale-state tests
                    // below, where a positive value counts as inside the sale period.
                    int daods = product.Getprosj(YX_sj, YX_Proyxq);
                    StringBuilder builder_1 = new StringBuilder();
                    builder_1.Append("<script type='text/javascript' src='../Include/showtime.js' charset='gb2312'></script><span id='time2'></span><script>");
                    builder_1.Append("showtime('time2'," + daods + ",1);</script>");
                    sysj = builder_1.ToString();
                    // A non-zero yx_zt replaces the countdown with a not-yet-listed label.
                    if (yx_zt != 0)
                    {
                        sysj = "暂未上架";
                    }

                    System.Text.StringBuilder build1 = new System.Text.StringBuilder();
                    build1.Append("<table width=100%  border=0 cellpadding=0 cellspacing=0 id=price_list align=center><tr align=center><td height=24 class=price_list_head>买家</td><td class=price_list_head>&nbsp;</td><td class=price_list_head>出价</td><td class=price_list_head>购买数量</td><td class=price_list_head>时间</td><td class=price_list_head>状 态</td></tr>");
                    YX_Progmfs = product.YXProgmfs; //购买方式，0:'一口价';1:'拍卖';
                    // The first showBuyType argument is 1 for ordinary fixed price, 2 for group
                    // buy and 3 for auction. For ordinary fixed price the second argument is 1
                    // with time and stock left, 3 with time but no stock, and 2 when the period is
                    // over.
                    if (YX_Progmfs == 0)//一口价
                    {
                        strgmfs = "一口价";
                        // When yx_zt is non-zero, neither fixed-price case runs, and strgmfspic
                        // and Hope_gmfs keep their prior values, which are null on a fresh page.
                        if (yx_zt == 0 && comity != "团购")
                        {
                            if (daods > 0 && product.YXKcNum > 0)//在买卖得有效期内有库存时则显示购买按钮
                            {
                                strgmfspic = "<script language=javascript>showBuyType(1,1);</script>";
                                Hope_gmfs = "<script>showBuyType2(1,1);</script>";
                            }
                            else if (daods > 0 && product.YXKcNum <= 0)//在买卖得有效期内无库存时则显示 已售完 标签
                            {
                                strgmfspic = "<script language=javascript>showBuyType(1,3);</script>";
                                Hope_gmfs = "<script>showBuyType2(1,3);</script>";
                            }
                            else//不在买卖得有效期内时则显示 已过期 标签
                            {
                                strgmfspic = "<script language=javascript>showBuyType(1,2);</script>";
                                Hope_gmfs = "<script>showBuyType2(1,2);</script>";
                            }
                        }
                        else if (yx_zt == 0 && comity == "团购")
                        {
                            // Test order matters here: stock above zero but below yx_num matches
                            // first and gets state 2, the same as the out-of-period case. Example
                            // with yx_num 10 and daods positive: stock 4 gives (2,2), stock 10
                            // gives (2,1), stock 0 gives (2,3).
                            if (daods > 0 && product.YXKcNum > 0 && product.YXKcNum < product.yx_num)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(2,2);</script>";
                                Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                            }
                            else if (daods > 0 && product.YXKcNum > 0)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(2,1);</script>";
                                Hope_gmfs = "<script>showBuyType2(2,1);</script>";
                            }
                            else if (daods > 0 && product.YXKcNum <= 0)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(2,3);</script>";
                                Hope_gmfs = "<script>showBuyType2(2,3);</script>";
                            }
                            else
                            {
                                strgmfspic = "<script language=javascript>showBuyType(2,2);</script>";
                                Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                            }
                        }
                        this.prospric = (product.YXProPrice).ToString();
                        // The sold and remaining counts come from the product's sales and stock
                        // numbers.
                        this.xxqk = "<DIV><SPAN class=font_gray>销售情况：</SPAN>售出<SPAN class=number b fontOrange> " + product.YXXSNum + "</SPAN>&nbsp;件；还剩&nbsp;<SPAN class=number b fontOrange id=auction_num></SPAN>" + product.YXKcNum + "件</DIV>";

                        //成交记录开始
                        string sqlstr2 = "select top 5 yx_reuserid,yx_orderdis,yx_sumprice,yx_sumcount,yx_orderdate,yx_user,yx_userqq from yx_orderform inner join yx_userinfo on yx_orderform.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + proid + " order by yx_orderdate desc";
                        SqlDataReader readerqbk = exsql.Re_dr(sqlstr2);
                        string disUserQQ = "";
                        while (readerqbk.Read())
                        {
                            // A non-zero yx_orderdis shows the buyer's contact through dis_userQQ,
                            // and zero shows a hidden label instead.
                            if (Convert.ToInt32(readerqbk["yx_orderdis"]) != 0)//是否隐藏买家qq邮箱
                            {
                                disUserQQ = cm.dis_userQQ(readerqbk["YX_User"].ToString());
                            }
                            else
                            {
                                disUserQQ = "(已隐藏)";
                            }
                            // Only the user name is HTML-encoded; price, count and date are
                            // inserted as read, and every row is marked successful.
                            build1.Append("<tr align=center class=LineBg0><td height=30 class=price_list_main width=20%>" + HttpUtility.HtmlEncode(readerqbk["yx_user"].ToString()) + "</td><td align=left class=price_list_main style=color:#808080>" + disUserQQ + "</td><td class=price_list_main>" + readerqbk["yx_sumprice"] + "</td><td class=price_list_main>" + readerqbk["yx_sumcount"] + "件</td><td class=price_list_main>" + readerqbk["yx_orderdate"] + "</td><td class=price_list_main>成功</td></tr>");
                        }
                        build1.Append("</table>");
                        readerqbk.Close();
                        readerqbk.Dispose();
                        Hope_xxjl = build1.ToString();
                        Response.Write("document.write('" + HttpUtility.JavaScriptStringEncode(Hope_xxjl.ToString()) + "')");
                    }
                    else//拍卖方式
                    {
                        strgmfs = "拍卖价";
                        // For auctions, yx_zt 0 with positive daods and stock gives (3,1), yx_zt 0
                        // otherwise gives (3,3), and non-zero yx_zt gives (3,2).
                        if (yx_zt == 0)
                        {
                            if (daods > 0 && product.YXKcNum > 0)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(3,1);</script>";
                                Hope_gmfs = "<script>showBuyType2(3,1);</script>";
                            }
                            else
                            {
                                strgmfspic = "<script language=javascript>showBuyType(3,3);</script>";
                                Hope_gmfs = "<script>showBuyType2(3,3);</script>";
                            }
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,2);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,2);</script>";
                        }
                        // Auctions show the starting price and the bid increment instead of sales
                        // counts.
                        this.xxqk = "<DIV id=qsjg><SPAN class=font_gray>初始价格：</SPAN><SPAN class=number b fontOrange> " + product.YXProPrice + "</SPAN>&nbsp;元；加价幅度&nbsp;<SPAN class=number b fontOrange id=auction_num></SPAN>" + product.YXProjjpd + "元</DIV>";
                        //成交记录拍卖开始
                        string sqlstr = "select top 5 yx_reuserid,yx_reusercj,yx_adddate,yx_user,yx_userqq from yx_paipai inner join yx_userinfo on yx_paipai.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + proid + " order by yx_adddate desc";

                        SqlDataReader readerqbk = exsql.Re_dr(sqlstr);
                        string disUserQQ = "";
                        string newpai = "";
                        // k marks only the newest bid: it reads as a successful purchase when
                        // daods is negative, otherwise as leading, and every older bid reads as
                        // out. Example with three bids and daods 0: leading, out, out.
                        int k = 1;
                        while (readerqbk.Read())
                        {
                            // Auction rows always show the bidder's contact; there is no hide flag
                            // for bids.
                            disUserQQ = cm.dis_userQQ(readerqbk["YX_User"].ToString());
                            if (k == 1 && daods < 0)
                            {
                                newpai = "成功购卖<img src=../images/okhank.gif>";

                            }
                            else if (k == 1)
                            {
                                newpai = "领先<img src=../images/okhank.gif>";
                            }
                            else
                            {
                                newpai = "出局";
                            }
                            // Each bid row shows a fixed quantity of one item.
                            build1.Append("<tr align=center class=LineBg0><td height=30 class=price_list_main width=20%>" + HttpUtility.HtmlEncode(readerqbk["yx_user"].ToString()) + "</td><td align=left class=price_list_main style=color:#808080>" + disUserQQ + "</td><td class=price_list_main>" + readerqbk["yx_reusercj"] + "</td><td class=price_list_main>1件</td><td class=price_list_main>" + readerqbk["yx_adddate"] + "</td><td class=price_list_main>" + newpai + "</td></tr>");
                            k++;
                        }
                        build1.Append("</table>");
                        readerqbk.Close();
                        readerqbk.Dispose();
                        exsql.Close();
                        Hope_xxjl = build1.ToString();
                        Response.Write("document.write('" + HttpUtility.JavaScriptStringEncode(Hope_xxjl.ToString()) + "')");
                    }
                }
                #endregion
            }
        }
    }

}
