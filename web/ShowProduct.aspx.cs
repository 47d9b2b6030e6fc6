/*
 * Renders a product detail page by filling an HTML template from the database and writing it
 * straight to the response, and on first load it also handles two form actions: saving the product
 * to a member's collection and posting a message to the seller. Page_Load reads the logged-in
 * member from a cookie, runs either action and ends the request, and otherwise loads the product
 * through SolsaLio_Product into the public fields. It then builds HTML fragments for price, buying
 * state, history, seller, brand, attributes and messages, and swaps them into {$...$}
 * placeholders. The helpers js, defaultskin and C1Round feed the seller rating, the style sheet
 * path and the displayed price.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
using System.Text;


public partial class ShowProduct : System.Web.UI.Page
{
    /// <summary>
    /// Each of these strings ends up as text or markup in the page: most start empty and are filled
    /// only by the branch that applies, so a branch that does not run leaves its placeholder blank.
    /// </summary>
    public String proname1="",probm="",prodw="",prowht="",procon="",YX_Bpic="",YX_Spic="",prospric="",proxxcon="",prodzpric="",Dzstr="",
                    classname="",Prokc="",strgmfs="",stryfdyf="",strgmfspic="",strsf="",strcs="",strbx="",strpinpai="",pinpai="",strsx="",strsxid="",YX_sj="",strxx="",sysj="",xxqk="",proskin="",yx_zffs="",comity="",num="";
    /// <summary>
    /// Numeric product and seller values copied from the loaded product record; userid holds the
    /// seller's id and must be set before js or the seller queries run.
    /// </summary>
    public int classid,YXProyb,YX_Progmfs,YX_Proyfdyf,yx_sf,yx_cs,YXviewnum,userid,YX_Probx,YX_Prohp,YX_cSendType,YX_Proyxq,skinid,yx_zt,yx_num;
    public double YX_Propy,YX_Prokd,YX_EMS;
    /// <summary>
    /// kcnum and endnum are assigned nowhere in this class and stay zero.
    /// </summary>
    public int kcnum=0,endnum=0;
    public string Hope_gmfs="",Hope_xxjl="";
    public string Lab;
    /// <summary>
    /// The product id is read once, when the page object is created, from the YX_MID value in query
    /// string, form or cookies, and is kept as raw text that the SQL and links below concatenate.
    /// </summary>
    public string id=System.Web.HttpContext.Current.Request["YX_MID"];
    private YX_sql exsql=new YX_sql();
    private StringBuilder sql=new StringBuilder();
    /// <summary>
    /// A new cookie named showpro is made per request; Page_Load fills it with the list of viewed
    /// product ids.
    /// </summary>
    private HttpCookie Cooki = new HttpCookie("showpro");

    /// <summary>
    /// Every action and all rendering happen only on the first load; a postback runs nothing but
    /// the two reads and the Check_num call at the top.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // ShopDomainName is later used as a String.Format pattern, with the seller's user name as
        // argument {0}.
        String ShopDomain = System.Configuration.ConfigurationManager.AppSettings["ShopDomainName"].ToString();
        Lab = Request["Lab"];
        DrabeTra.DrabeTra_fc.Check_num(Request["YX_MID"]);

        if (!IsPostBack)
        {
            int id_user = 0;
            string name_user = "";
            // With no member cookie, id_user stays 0 and name_user stays empty, which later counts
            // as not logged in for both actions and the message form.
            if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName() ] != null)
            {
                id_user = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName() ].Values["CH_userid"]);
                name_user = RALTAFEN.ProductPages.ProductCMS.Decrypt(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName() ].Values["CH_username"]);
            }
            exsql.Open();
            DrabeTra.DrabeTra_fc.Check_num(id);
            DrabeTra.DrabeTra_CMS CMS = new DrabeTra.DrabeTra_CMS();
            string strname = "";

            if (Request.QueryString["Proname"] != null)
            {
                strname = Request.QueryString["Proname"];
            }
            
            // A missing Flag is null, and null is not equal to an empty string, so a non-empty
            // Proname alone is enough to enter the collection branch.
            if (Request.QueryString["Flag"] != "" && strname != "")
            {
                //如果用户未登陆，提示登陆
                if (name_user == null || name_user == "")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "Default.aspx");
                    Response.End();
                }
                else
                {
                    //收藏商品
                    String CollName = "select YX_CollUser,YX_CollID from YX_Collection where YX_CollUser=@YX_CollUser and YX_CollID="+(Convert.ToInt16(id))+"";
                    System.Data.SqlClient.SqlDataAdapter myAdapter = new SqlDataAdapter(CollName, exsql.con);
                    myAdapter.SelectCommand.Parameters.Add(new SqlParameter("@YX_CollUser", SqlDbType.VarChar, 50));
                    myAdapter.SelectCommand.Parameters["@YX_CollUser"].Value = name_user.ToString();
                    DataSet myds = new DataSet();
                    myAdapter.Fill(myds, "table1");
                    // Any existing row for this member and product means the product is already
                    // collected; the message returns to the product page and nothing is inserted.
                    if (myds.Tables[0].Rows.Count > 0)
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("此商品已收藏,不能重复收藏！", "ShowProduct.aspx?YX_MID=" + id + "");
                    }
                    else
                    {

                        // A new row stores member name, product name from the query string,
                        // product id and the current time; the member is then sent to the
                        // collection list.
                        String strSql = "insert into YX_Collection (YX_CollUser,YX_CollName,YX_CollID,YX_CollTime) values (@YX_CollUser,@YX_CollName,@YX_CollID,@YX_CollTime)";
                        SqlCommand myInsert = new SqlCommand(strSql, exsql.con);
                        myInsert.Parameters.Add(new SqlParameter("@YX_CollUser", SqlDbType.VarChar, 50));
                        myInsert.Parameters["@YX_CollUser"].Value = name_user.ToString();
                        myInsert.Parameters.Add(new SqlParameter("@YX_CollName", SqlDbType.VarChar, 50));
                        myInsert.Parameters["@YX_CollName"].Value = strname;
                        myInsert.Parameters.Add(new SqlParameter("@YX_CollID", SqlDbType.SmallInt));
                        // The column is typed SmallInt, matching the Int16 conversion used in the
                        // duplicate check above.
                        myInsert.Parameters["@YX_CollID"].Value = Convert.ToInt16(id);
                        myInsert.Parameters.Add(new SqlParameter("@YX_CollTime", SqlDbType.DateTime));
                        myInsert.Parameters["@YX_CollTime"].Value = DateTime.Now;
                        myInsert.ExecuteNonQuery();
                        DrabeTra.DrabeTra_fc.Show_Msg("成功收藏！", "vipuser/my_collect_list.aspx");
                        Response.End();
                    }
                }
            }
            //发表留言
            string strlvmess = "";
            // Any non-empty action value turns on the message branch; the form built near the end
            // posts action=ly together with YX_MID and yx_user.
            if (Request["action"] != null && Request["action"] != "")
            {
                strlvmess = "ly";
            }
            // The checks run in order: empty message text, posting to oneself (yx_user, the seller
            // id from the form, equal to the member's id), then not logged in; each failure shows
            // a message and ends the request.
            if (strlvmess == "ly")
            {
                if (Request["leavemsgarea"] == null || Request["leavemsgarea"] == "")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请填写留言评论内容！");
                    Response.End();
                }
                // A guest has id_user 0, so this test fails for a guest unless yx_user is also 0,
                // and the guest then reaches the login check below.
                if (Convert.ToInt32(Request["yx_user"]) == id_user)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你不能给自已留言！");
                    Response.End();
                }
                // Only a logged-in member gets past this point, so the message row always carries
                // a real member id as YX_maiuser.
                if(name_user==null||name_user=="")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "yx_viplogin.aspx");
                    Response.End();
                }
                else
                {
                    // The type is fixed at 1, the same type the message history query filters on,
                    // so a new message shows up in that list.
                    String LyStr = "insert into yx_vote (YX_voidType,YX_SellUser,YX_ProID,YX_VoidhfTime,YX_voteContent,YX_maiuser) values (1,@YX_SellUser,@YX_ProID,@YX_VoidhfTime,@YX_voteContent,@YX_maiuser)";
                    SqlCommand insertVote = new SqlCommand(LyStr, exsql.con);
                    insertVote.Parameters.Add(new SqlParameter("@YX_SellUser", System.Data.SqlDbType.Int));
                    // yx_user comes from the hidden field the form fills with the seller's id; a
                    // non-numeric value makes Convert.ToInt32 throw.
                    insertVote.Parameters["@YX_SellUser"].Value = Convert.ToInt32(Request["yx_user"]);
                    insertVote.Parameters.Add(new SqlParameter("@YX_ProID", System.Data.SqlDbType.Int));
                    insertVote.Parameters["@YX_ProID"].Value = Convert.ToInt32(id);
                    insertVote.Parameters.Add(new SqlParameter("@YX_VoidhfTime", System.Data.SqlDbType.DateTime));
                    insertVote.Parameters["@YX_VoidhfTime"].Value = DateTime.Now;
                    insertVote.Parameters.Add(new SqlParameter("@YX_voteContent", System.Data.SqlDbType.Text));
                    insertVote.Parameters["@YX_voteContent"].Value = Request["leavemsgarea"].ToString();
                    insertVote.Parameters.Add(new SqlParameter("@YX_maiuser", System.Data.SqlDbType.Int));
                    insertVote.Parameters["@YX_maiuser"].Value = id_user;
                    insertVote.ExecuteNonQuery();
                    DrabeTra.DrabeTra_fc.Show_Msg("留言评论成功！", "ShowProduct.aspx?YX_MID=" + id + "" );
                    Response.End();
                }
            }
            // Any exception in this block, including a product id that does not parse or fit in
            // Int16, ends in the catch below, which shows the not-found message.
            try
            {
                //使用cookies 记录浏览过的商品
                Cooki.Value = "0";
                Response.Cookies.Add(Cooki);
                // The cookie is set to "0", added, then given the value of the incoming showpro
                // cookie if the browser sent one, and added again as the same object.
                Cooki.Value = (Request.Cookies["showpro"] ?? Cooki).Value;
                Response.Cookies.Add(Cooki);
                HttpCookie cook = Response.Cookies["showpro"];
                // The current id is appended after a comma: with no incoming cookie and id 7 the
                // value becomes "0,7"; with an incoming "0,5" it becomes "0,5,7".
                cook.Value = cook.Value + "," + id;
                // Expires is set on the same object the response holds, so the id list lives for
                // ten minutes from this view.
                Cooki.Expires = System.DateTime.Now.Add(System.TimeSpan.FromMinutes(10));

                // Int16 limits ids to 32767; a larger YX_MID throws and lands in the catch.
                int id_shp = Convert.ToInt16(Request["YX_MID"]);

                // A count below 1 means no product row has this id, so the request ends with the
                // not-found message.
                string aa = "Select count(0) from YX_Product where YX_ID=" + id_shp + "";
                if (exsql.YX_Execint(aa) < 1)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("不存在该商品！");
                    Response.End();
                }

                DrabeTra.SolsaLio_Product pro_db = new DrabeTra.SolsaLio_Product();
                // updatepaipai runs on every view, before the product is loaded.
                pro_db.updatepaipai();

                // SelectPro fills the pro_db properties that every later step reads; all of them
                // come from this single product load.
                pro_db.SelectPro(id_shp);
                yx_zt = pro_db.YXsj;
                comity = pro_db.comitys;
                yx_num = pro_db.yx_num;
                YX_sj = pro_db.addsj;
                YX_Proyxq = pro_db.YXProyxq;
                // The end time is the listing time plus YX_Proyxq days, so a product listed with
                // YX_Proyxq of 7 ends seven days after its start time.
                DateTime kssj = Convert.ToDateTime(YX_sj);
                DateTime jssj = kssj.AddDays(YX_Proyxq);
                DateTime nowsj = DateTime.Now;
                TimeSpan dsj = jssj - nowsj;
                strxx = strxx + " <LI><B>开始时间：</B> " + YX_sj + " </LI>";
                strxx = strxx + " <LI><B>结束时间：</B> " + jssj.ToString() + " </LI>";
                // Getprosj returns the figure the buying-state checks use: a value above zero is
                // treated as still running, and the auction history treats a value below zero as
                // ended.
                int showprotime = pro_db.Getprosj(YX_sj, YX_Proyxq);
                StringBuilder addshowtime = new StringBuilder();
                addshowtime.Append("<script type='text/javascript' src='Include/showtime.js' charset='gb2312'></script>\r\n"
                        + "<span id='time2'></span>\r\n"
                        +"<script>");
                // The figure is passed as the second argument of showtime, which draws the
                // countdown into the span with id time2.
                addshowtime.Append("\r\nshowtime('time2',"+showprotime+",1);</script>");
                sysj = addshowtime.ToString();
                
                // A non-zero status replaces the countdown with the text meaning not yet on sale.
                if (yx_zt != 0)
                {
                    sysj = "暂未上架";
                }
                // The table header is shared by both history listings; the fixed-price or auction
                // branch appends the rows and the closing tag.
                StringBuilder histr = new StringBuilder();
                histr.Append("<table width='100%'  border=0 cellpadding=0 cellspacing=0 id=price_list align=center>"
                       + "  <tr align=center>"
                        + "  <td height=24 class=price_list_head>买家</td>"
                        + "  <td class=price_list_head>&nbsp;</td>"
                        + "  <td class=price_list_head>出价</td>  \r\n    "
                        + "<td class=price_list_head>购买数量</td>"
                        + "  <td class=price_list_head>时间</td>"
                        + "  <td class=price_list_head>状 态</td>"
                        + "  </tr>");
                //输出购卖方式 一口价 #########
                YX_Progmfs = pro_db.YXProgmfs;
                // Selling type 0 is the fixed-price listing; every other value is handled as an
                // auction.
                if (YX_Progmfs == 0)
                {
                    strgmfs = "一口价";
                    // The first argument of showBuyType names the listing kind (1 fixed price, 2
                    // group buy, 3 auction), and the second the state, 1 buyable, 3 no stock, 2
                    // otherwise; the same pair also goes to showBuyType2.
                    if (yx_zt == 0 && comity != "团购")
                    {
                        // For example, with time left and stock 4 the pair is (1,1), with time
                        // left and stock 0 it is (1,3), and with no time left it is (1,2).
                        if (showprotime > 0 && pro_db.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,1);	</script>";
                            Hope_gmfs = "<script>showBuyType2(1,1);</script>";
                        }
                        else if (showprotime > 0 && pro_db.YXKcNum <= 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,3);	</script>";
                            Hope_gmfs = "<script>showBuyType2(1,3);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,2);	</script>";
                            Hope_gmfs = "<script>showBuyType2(1,2);</script>";
                        }
                    }
                    else if (yx_zt == 0 && comity == "团购")
                    {
                        // With a target of 50, stock 30 gives (2,2), stock 60 gives (2,1) and
                        // stock 0 gives (2,3), as long as time remains.
                        if (showprotime > 0 && pro_db.YXKcNum > 0 && pro_db.YXKcNum < pro_db.yx_num)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);	</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                        }
                        else if (showprotime > 0 && pro_db.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,1);	</script>";
                            Hope_gmfs = "<script>showBuyType2(2,1);</script>";
                        }
                        else if (showprotime > 0 && pro_db.YXKcNum <= 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,3);	</script>";
                            Hope_gmfs = "<script>showBuyType2(2,3);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);	</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                        }
                    }
                    // For a fixed-price listing the shown price is always the product's own price.
                    prospric = pro_db.YXProPrice.ToString();
                    // The sales line shows units sold and units in stock.
                    xxqk = "<DIV><SPAN class=font_gray>销售情况：</SPAN> " +
                        "售出<SPAN class='number b fontOrange'> " + pro_db.YXXSNum + " </SPAN>" +
                        "&nbsp;件；还剩&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>" + pro_db.YXKcNum + "" +
                        "   件</DIV>";
                    //消费记录
                    string mmrsql = "select top 5 yx_reuserid,yx_orderdis,yx_sumprice,yx_sumcount,yx_orderdate,yx_user,yx_userqq" +
                        " from yx_orderform inner join yx_userinfo on yx_orderform.yx_reuserid=yx_userinfo.yx_userid" +
                        " where yx_proid=" + id + " order by yx_orderdate desc";
                    // The five newest orders for this product, each joined to its buyer, fill the
                    // history rows.
                    SqlDataReader mmrdr = exsql.Re_dr(mmrsql);
                    String userqq = "";
                    while (mmrdr.Read())
                    {
                        // A buyer whose yx_orderdis is 0 gets the hidden marker instead of contact
                        // details from dis_userQQ.
                        if (Convert.ToInt32(mmrdr["yx_orderdis"]) != 0)
                        {
                            userqq = CMS.dis_userQQ(mmrdr["yx_user"].ToString());
                        }
                        else { 
                            userqq = "(已隐藏)"; 
                        }
                        // Each order row shows buyer name, contact, total price, quantity and
                        // date, and is always labelled successful.
                        histr.Append("<tr align=center class=LineBg0>"
                                + "  <td height=30 class=price_list_main width='20%'>" + mmrdr["yx_user"] + "</td><td align=left class=price_list_main style=color:#808080>" + userqq + "</td>"
                                + "  <td class=price_list_main>" + mmrdr["yx_sumprice"] + " </td>"
                                + "<td class=price_list_main>" + mmrdr["yx_sumcount"] + "件 </td>"
                                + "  <td class=price_list_main>" + mmrdr["yx_orderdate"] + "</td>"
                                + "  <td class=price_list_main>成功 </td>"
                                + "  </tr>  ");
                    }
                    histr.Append("</table>");
                    mmrdr.Close();
                    mmrdr.Dispose();
                    Hope_xxjl = histr.ToString();
                }
                else//输出购卖方式 拍卖价 #########
                {
                    // In an auction the buying state depends only on status, time and stock; with
                    // status 0, time left and stock above zero it is (3,1), otherwise (3,3), and a
                    // non-zero status gives (3,2).
                    strgmfs = "拍卖价";
                    if (yx_zt == 0)
                    {
                        if (showprotime > 0 && pro_db.YXKcNum > 0)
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
                    else //如果下架
                    {
                        strgmfspic = "<script language=javascript>showBuyType(3,2);</script>";
                        Hope_gmfs = "<script>showBuyType2(3,2);</script>";
                    }

                    // The auction line shows the starting price and the bid increment YXProjjpd.
                    xxqk = "<DIV id=qsjg><SPAN class=font_gray>初始价格：</SPAN>" +
                    "<SPAN class='number b fontOrange'> " + pro_db.YXProPrice +
                    "</SPAN>&nbsp;元；加价幅度&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>" + pro_db.YXProjjpd + "  元</DIV>";
                    // The five newest bids, joined to their bidders, give the rows of the auction
                    // history.
                    string qlsql = "select top 5 yx_reuserid,yx_reusercj,yx_adddate,yx_user,yx_userqq" +
                       " from yx_paipai inner join yx_userinfo on yx_paipai.yx_reuserid=yx_userinfo.yx_userid" +
                       " where yx_proid=" + id + " order by yx_adddate desc";

                    SqlDataReader qwdr = exsql.Re_dr(qlsql);
                    String userqq = "";
                    String cjstr = "";
                    // sum counts rows from 1 so that only the newest bid is marked: as the winner
                    // once time has run out, as leading while it has not, and every older bid as
                    // out.
                    int sum = 1;
                    while (qwdr.Read())
                    {
                        userqq = CMS.dis_userQQ(qwdr["yx_user"].ToString());
                        // A showprotime of exactly 0 is not below zero, so the newest bid is then
                        // shown as leading rather than won.
                        if (sum == 1 && showprotime < 0)
                        {
                            cjstr = "成功购卖<img src=images/okhank.gif>";
                        }
                        else if (sum == 1)
                        {
                            cjstr = "领先<img src=images/okhank.gif>";
                        }
                        else { cjstr = "出局"; }

                        histr.Append("<tr align=center class=LineBg0>"
                                + "  <td height=30 class=price_list_main width='20%'>" + qwdr["yx_user"] + "</td><td align=left class=price_list_main style=color:#808080>" + userqq + "</td>"
                                + "  <td class=price_list_main>" + qwdr["yx_reusercj"] + " </td>"
                                + "<td class=price_list_main>1件 </td>"
                                + "<td class=price_list_main>" + qwdr["yx_adddate"] + "</td>"
                                + "  <td class=price_list_main> " + cjstr + "</td>"
                                + "  </tr>  ");
                        sum++;
                    }
                    histr.Append("</table>");
                    qwdr.Close();
                    qwdr.Dispose();
                    exsql.Close();
                    Hope_xxjl = histr.ToString();
                    // The shown auction price is the highest bid if one exists, else the starting
                    // price; with bids of 120 and 135 it is 135.
                    object maxcj = exsql.YX_GetObj("select max(yx_reusercj) from yx_paipai where yx_proid=" + id + "");
                    if (maxcj.ToString() != null && maxcj.ToString() != "")
                    {
                        prospric = maxcj.ToString();
                    }
                    else
                    {
                        prospric = pro_db.YXProPrice.ToString();
                    }
                }

                YX_Proyfdyf = pro_db.YXProyfdyf;
                // A value of 1 leaves the freight line empty; any other value shows the three
                // freight rates.
                if (YX_Proyfdyf == 1)
                {
                    stryfdyf = "";
                }
                else
                {
                    YX_Propy = pro_db.YXPropy;
                    YX_Prokd = pro_db.YXProkd;
                    YX_EMS = pro_db.YXEMS;
                    stryfdyf = "<DIV id=trMailType><SPAN class=font_gray>运\u3000\u3000费：</SPAN> " + YX_Propy + " 元(平邮) 或 " + YX_Prokd + " 元(快递)或" + YX_EMS + "元(EMS)</DIV>";
                }
                //地区判断
                yx_sf = pro_db.YXProsf;
                yx_cs = pro_db.YXProcs;
                // Province and city ids of 0 are skipped; both non-zero names go through the same
                // province lookup and are joined without a separator.
                if (yx_sf != 0)
                {
                    strsf = DrabeTra.DrabeTra_CMS.province(yx_sf);
                }
                if (yx_cs != 0)
                {
                    strcs = DrabeTra.DrabeTra_CMS.province(yx_cs);
                }
                strsf = strsf + strcs;
                //新旧
                YXProyb = pro_db.YXProyb;
                // Condition codes 0 and 1 both show as new, 2 as used, and every other value as
                // display item.
                if (YXProyb == 0)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 1)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 2)
                {
                    strbx = "二手";
                }
                else
                {
                    strbx = "陈列品";
                }
                //保修
                YX_Probx = pro_db.YXProbx;
                YX_Prohp = pro_db.YXProhp;//是否有发票
                YX_cSendType = pro_db.YXProjyfs;
                probm = pro_db.YBMa;
                if (YX_Probx == 1)
                {
                    strxx = strxx + "<LI><B>保\u3000\u3000修：</B> 有保修 </LI>";
                }
                else
                {
                    strxx = strxx + "<LI><B>保\u3000\u3000修：</B> 无保修 </LI>";
                }
                if (YX_Prohp == 1)
                {
                    strxx = strxx + " <LI><B>发\u3000\u3000票：</B> 有发票 </LI>";
                }
                else
                {
                    strxx = strxx + " <LI><B>发\u3000\u3000票：</B> 无发票 </LI>";
                }
                // Payment type picks one line for the detail list and one notice box; only one
                // branch runs, so appending for 1 to 3 and assigning for 4 to 6 give the same
                // single box, and any other value leaves both empty.
                if (YX_cSendType == 1)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 款到发货</LI>";
                    yx_zffs = yx_zffs + "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/kdfh.gif></td><td>该商品支持款到发货，请注意交易风险！</td></table>";
                }
                else if (YX_cSendType == 2)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 货到付款</LI>";
                    yx_zffs = yx_zffs + "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/hdfk.gif></td><td>该商品支持货到付款，请注意交易风险！</td></table>";
                }
                else if (YX_cSendType == 3)
                {
                    strxx = strxx + " <LI><B>官方担保：</B> 官方担保 </LI>";
                    yx_zffs = yx_zffs + "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/danbao.gif></td><td>该商品支持本站官方担保。收货满意后卖家才能拿钱，货款都安全！</td></table>";
                }
                else if (YX_cSendType == 4)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 支付宝支付 </LI>";
                    yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/zfb.gif></td><td>此商品支持支付宝，网上汇款免手续费。收货满意后卖家才能拿钱，货款都安全！</td></table>";
                }
                else if (YX_cSendType == 5)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 网银支付 </LI>";
                    yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/wyzx.jpg></td><td>此商品支持网银支付，网上汇款免手续费。收货满意后卖家才能拿钱，货款都安全！</td></table>";
                }
                else if (YX_cSendType == 6)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 财付通支付 </LI>";
                    yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/cft.gif></td><td>此商品支持财付通支付，买家先付款到财付通，收货满意后卖家才能拿钱，货款都安全！</td></table>";
                }

                // The remaining product fields are copied as loaded for direct use in the
                // template.
                YXviewnum = pro_db.YXViewNum;
                proname1 = pro_db.YXProductName;
                prodw = pro_db.YXProDw;
                prowht = pro_db.YXProWeight.ToString();
                procon = pro_db.YXProCon;
                proxxcon = pro_db.YXProXXCon;
                Dzstr = pro_db.YXProDZ;
                classid = pro_db.YXClass;
                YX_Bpic = pro_db.YXBpic;
                YX_Spic = pro_db.YXSpic;
                // An empty small-picture path falls back to the placeholder image.
                if (YX_Spic == "")
                {
                    YX_Spic = "images/nopic.gif";
                }
                Prokc = pro_db.YXKcNum.ToString();
                userid = pro_db.YXUserid;
                pinpai = pro_db.YXPinPai;
                strsxid = pro_db.YXProsxid;
                skinid = pro_db.YXproskin;

            }
            catch (Exception)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("不存在该商品！");
                Response.End();
                
            }
            //取分类名
            string claname = "select YX_ClassName from YX_ProductClass where YX_ID=" + classid;
            // Only the first row's name is used; if the class is missing, classname stays empty.
            SqlDataReader recdr = exsql.Re_dr(claname);
            if (recdr.Read())
            {
                classname = recdr[0].ToString();
            }
            recdr.Close();


            DrabeTra.SolsaLio_DB db_con = new DrabeTra.SolsaLio_DB();
            //店铺资料
            string getsql = "select yx_shopdj,yx_guastart from YX_Shop where yx_shopuserid=" + userid + "";
            // Without a shop row for the seller, the guarantee flag and grade stay 0 and the grade
            // name lookup runs with id 0.
            int usterr = 0, shopdj = 0, yyzz = 0;
            string struserstr = "";
            SqlDataReader re_dr = exsql.Re_dr(getsql);
            if (re_dr.Read())
            {
                usterr = Convert.ToInt32(re_dr["yx_guastart"].ToString());
                shopdj = Convert.ToInt32(re_dr["yx_shopdj"].ToString());
            }
            re_dr.Close();
            // The grade id from the shop row selects the grade name shown in orange as the shop
            // honour.
            string sdj = ((System.Object)exsql.YX_GetObj("select YX_Name from YX_Store where yx_id=" + shopdj + "")).ToString();
            struserstr = "<font color=#FA7400>" + sdj + "</font>";
            // A guarantee flag of 1 adds the protection-plan badge link after the grade name.
            if (usterr == 1)
            {
                struserstr = struserstr + "&nbsp;&nbsp;<a href='" + CMS.Hope_SitUrl + "Html/3323112504385.htm'><img alt=消费者保障计划 src='" + db_con.System_Http() + "images/prepay_card_003.gif' align=absMiddle></a>";
            }
            else
            {
                struserstr = struserstr + "";

            }
            int str_num;
            int bstr_num;
            // js is called with 360 days, the branch that applies no date limit, so these are
            // all-time counts for seller role 1 and buyer role 2.
            str_num = js(1, "", 360, 30);
            bstr_num = js(2, "", 360, 30);
            // The good rate is whole percent with integer division, and a total of 0 leaves the
            // rate at 0; for 7 good out of 9 it is 700 / 9 = 77.
            if (str_num != 0)
            {
                str_num = js(1, "好评", 360, 30) * 100 / str_num;
            }
            if (bstr_num != 0)
            {
                bstr_num = js(2, "好评", 360, 30) * 100 / bstr_num;
            }
            // The seller's account row, found by userid, feeds the seller panel; without that row
            // strinfo stays empty.
            getsql = "select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid + "";
            re_dr = exsql.Re_dr(getsql);
            string strinfo = "";
            string userqqq = "";
            String struname = "";
            try
            {
                if (re_dr.Read())
                {
                    // The contact markup is built only when the seller has a value in yx_userqq.
                    if (re_dr["yx_userqq"].ToString() != null && re_dr["yx_userqq"].ToString() != "")
                    {
                        userqqq = CMS.dis_userQQ(re_dr["yx_user"].ToString());
                    }
                    struname = re_dr["yx_user"].ToString();
                    strinfo = "<DIV id=CommInfo><DIV id=UserInfoHead><B>卖家信息 </B></DIV>" +
                    "<DIV id=UserInfo><DIV id=sellerShow>卖家昵称：<SPAN id=sellerName>&nbsp;" +
                    "<A title=\"" + HttpUtility.HtmlEncode(re_dr["YX_Nickname"].ToString()) + "\" href=infouser.aspx?uin=" + HttpUtility.UrlEncode(re_dr["yx_user"].ToString()) + " target=_blank>" + HttpUtility.HtmlEncode(re_dr["YX_Nickname"].ToString()) + " </A></SPAN></DIV>" +
                    "<DIV>咨询卖家： <SPAN align=left>" + userqqq + "</SPAN> </DIV>" +
                    "<DIV>店铺荣誉： <SPAN align=left>" + struserstr + "</SPAN> </DIV>" +
                    "<DIV>卖家信用： <SPAN align=left><a href=\"creditrate.aspx?userid=" + re_dr["yx_userid"].ToString() + "\">" + re_dr["yx_credit"] + "&nbsp;" + CMS.credit(Convert.ToInt32(re_dr["yx_credit"])) + "</a></SPAN> </DIV>" +
                    "<DIV>买家信用： <SPAN align=left><a href=\"creditrate.aspx?userid=" + re_dr["yx_userid"].ToString() + "\">" + re_dr["yx_bcredit"] + "&nbsp;" + CMS.credit(Convert.ToInt32(re_dr["yx_bcredit"])) + "</a></SPAN> </DIV>" +
                    "<div>卖家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + re_dr["yx_userid"].ToString() + "\">" + str_num + "%</a></SPAN> </div>" +
                    "<div>买家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + re_dr["yx_userid"].ToString() + "\">" + bstr_num + "%</a></SPAN> </div>" +
                    "<DIV>最近登录： " + re_dr["yx_logintime"].ToString() + " </DIV>" +
                    "<DIV>注册时间： " + re_dr["YX_Regtime"].ToString() + " </DIV>";
                    // The identity badge depends on YX_Authentication being 1.
                    if (re_dr["yx_sfzpic"] != null && Convert.ToInt32(re_dr["YX_Authentication"]) == 1)
                    {
                        strinfo = strinfo + "<DIV>认证信息：<img alt='身份证认证' src=images/idcard.gif></DIV>";
                    }
                    else
                    {
                        strinfo = strinfo + "<DIV>认证信息：暂未认证</DIV>";
                    }
                    DrabeTra.YX_sql YX_sql1 = new DrabeTra.YX_sql();
                    // A second YX_sql object is used for this lookup while re_dr is still open on
                    // exsql.
                    String sql1 = "select YX_Stat from YX_Shop where YX_SHOPuser='" + struname + "'";
                    SqlDataReader sh_re_dr = YX_sql1.Re_dr(sql1);
                    string url = "";
                    if (sh_re_dr.Read())
                    {
                        // When DomainName parses to 1 and the shop state is 1, the link becomes
                        // the site's www address with every "www" replaced by the seller name plus
                        // index.aspx; otherwise it is the showShop page.
                        if (Int32.Parse(CMS.DomainName) == 1 && Int32.Parse(sh_re_dr["YX_Stat"].ToString()) == 1)
                        {
                            url = CMS.Hope_Sitwww;
                            url = CMS.Hope_Sitwww.Replace("www", struname) + "index.aspx";
                        }
                        else
                        {
                            url = "showShop.aspx?uin=" + struname;
                        }
                        // The shop button and the three closing DIV tags of the panel are added
                        // only inside this branch, so they appear only when a shop row for the
                        // seller name exists.
                        strinfo = strinfo + "<DIV id=userInfoShop><A href='"+url+"'><img src=images/info_btn_shop_big.gif></A></DIV></DIV></DIV>";
                        
                    }
                    sh_re_dr.Close();
                }

            }
            catch (Exception reex)
            {
                // The exception is thrown again with its message, keeping the original as the
                // inner exception; the finally block still closes the reader.
                throw new Exception(reex.Message, reex);
            }
            finally
            {
                re_dr.Close();
                re_dr.Dispose();
            }

            //输出 品牌分类
            String strpinpairesult = "";
            // A brand of null, empty or "0" means no brand: the brand line and the brand title
            // part stay empty.
            if (pinpai != null && pinpai != "" && pinpai != "0")
            {
                getsql = "select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "";
                strpinpai = ((System.Object)exsql.YX_GetObj(getsql)).ToString();
                strpinpairesult = strpinpai;
                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品\u3000\u3000牌：</SPAN>" + strpinpai + "</DIV>";
            }
            //输出产品属性
            String parensx = "";
            String childsx = "";
            if (strsxid != null && strsxid != "")
            {
                // The attribute ids are comma separated; "12,0,15" gives entries for 12 and 15,
                // and each entry looks up its parent's name as the label and its own name as the
                // value.
                string[] sxs_id = strsxid.Split(',');
                for (int i = 0; i < sxs_id.Length; i++)
                {
                    // An id of "0" is skipped.
                    if (sxs_id[i] != "0")
                    {
                        getsql = "select yx_name from yx_prosx where yx_id=(select yx_parentid from yx_prosx where yx_id=" + sxs_id[i] + ") ";
                        parensx = ((System.Object)exsql.YX_GetObj(getsql)).ToString();
                        getsql = "select yx_name from yx_prosx where yx_id=" + sxs_id[i] + "";
                        childsx = ((System.Object)exsql.YX_GetObj(getsql)).ToString();

                        strsx = strsx + "<LI class= title=" + parensx + "><B>" + parensx + "：</B>" + childsx + " </LI>";
                    }
                }
            }

            //取客服咨询消息历史
            string mmrsql1 = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime" +
                            " from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid" +
                            " where yx_proid=" + id + " and yx_voidtype=1 ";
            // Both branches order the messages the same way, newest reply time first.
            if (id_user == userid)
            {
                mmrsql1 = mmrsql1 + " order by yx_voidhftime desc";
            }
            else
            {
                mmrsql1 = mmrsql1 + " order by yx_voidhftime desc";
            }
            // The top five type-1 messages for this product, each joined to its author, make up
            // the message history.
            SqlDataReader mmrdr1 = exsql.Re_dr(mmrsql1);
            StringBuilder HistoryStr = new StringBuilder();
            int row_cou = 0;
            String css_body = "";
            try
            {
                while (mmrdr1.Read())
                {
                    // Row colour alternates by row index: even rows white, odd rows light grey.
                    if (row_cou % 2 == 0)
                    {
                        css_body = "#ffffff";
                    }
                    else
                    {
                        css_body = "#F8F8F8";
                    }
                    HistoryStr.Append("<table width='100%' border=0 bgcolor=" + css_body + ">");
                    HistoryStr.Append("<tr><td align=left><a href=../infouser.aspx?uin=" + HttpUtility.UrlEncode(Convert.ToString(mmrdr1["yx_user"])) + ">" + HttpUtility.HtmlEncode(Convert.ToString(mmrdr1["yx_user"])) + "</a></td><td width=130>");
                    // Only the seller viewing their own product gets management links: reply and
                    // delete while the reply is empty, delete alone once a reply exists.
                    if (id_user == userid)
                    {
                        if (mmrdr1["yx_hfContent"].ToString() == "")
                        {
                            HistoryStr.Append("<a href=../yx_provotere.aspx?proid=" + id + "&voteid=" + Convert.ToInt32(mmrdr1["yx_id"]) + " ><img border=0 src=../images/comm_btn_reply.gif></a>&nbsp;" +
                                "<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(mmrdr1["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");
                        }
                        else
                        {
                            HistoryStr.Append("<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(mmrdr1["yx_id"]) + " ><img src=../images/comm_btn_delete.gif></a>");
                        }
                    }
                    HistoryStr.Append("</td></tr><tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(Convert.ToString(mmrdr1["yx_votecontent"])) + "</td><td width=130 style='color:#959595'>[" + mmrdr1["yx_votetiem"] + "]</td></tr>");
                    HistoryStr.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(Convert.ToString(mmrdr1["yx_hfContent"])) + "</td><td width=130 style='color:#959595'>[" + mmrdr1["yx_voidhftime"] + "]</td></tr></table>");
                    row_cou = row_cou + 1;
                }
                // Visitors other than the seller get either a login prompt, when no member cookie
                // was read, or a form that posts back to this page and triggers the message branch
                // above.
                if (id_user != userid)
                {
                    if (id_user == 0)
                    {
                        HistoryStr.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给店主留言 :)");
                    }
                    else
                    {
                        // The hidden fields carry the product id, the seller id as yx_user and
                        // action=ly, the three values that message branch reads.
                        HistoryStr.Append("<form action=../ShowProduct.aspx method=post><input type=hidden name=YX_MID value=" + id + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action>"
                            + "<TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");
                        HistoryStr.Append("<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：（字数在2~120之间）</TD><TD align=right></TD></TR>"
                            + "<TR><TD align=middle colSpan=2><DIV id=hide_msg></DIV>"
                            + "<TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD></TR>"
                            + "<TR><TD height=24 colspan=2 align=center><INPUT type=submit value= 确　定  name=Submit><INPUT type=reset value= 清　空  name=Submit></TD></TR></TBODY></TABLE></Form>\r\n");
                    }
                }
                // A product skin id of 0, or one with no matching row, falls back to the default
                // skin; a found skin maps to procss/<content>.css.
                if (skinid != 0)
                {
                    proskin = "procss/skin2.css";
                    object anob = exsql.YX_GetObj("select yx_skincontent from yx_proskin where YX_id=" + skinid + "");
                    if (anob != null)
                    {
                        proskin = "procss/" + anob.ToString() + ".css";
                    }
                    else
                    {
                        proskin = defaultskin();
                    }
                }
                else
                {
                    proskin = defaultskin();
                }
                //加入访问量+1
                String upnum = "update YX_Product set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + (Convert.ToInt16(id));
                // The view count goes up once per full render, after all reads above, so the count
                // shown on this page is the value from before this view.
                exsql.YX_ExecSql(upnum);

                String strHtmlTemplate = "";
                StringBuilder StringBT_All = new StringBuilder();
                //从数据库中读出所有标签内容，用于替换模板
                DrabeTra.DrabeTra_CMS CMS1 = new DrabeTra.DrabeTra_CMS();
                // The template comes from the ShowProduct tags and then passes through user, HTML
                // and static tag replacement in that order, before the page's own placeholders are
                // replaced.
                strHtmlTemplate = CMS1.GetAllTag("ShowProduct");
                strHtmlTemplate = CMS1.GetUserTag(strHtmlTemplate);
                strHtmlTemplate = CMS1.ReplaceHtmlTag(strHtmlTemplate);
                strHtmlTemplate = CMS1.GetStaticTag(strHtmlTemplate);
                StringBT_All.Append(strHtmlTemplate);

                // The flag comes from the first row of the product table, not this product, and
                // controls both the message list and the history list.
                int optstart = exsql.YX_Execint("select top 1 yx_openstart from YX_Product");
                // The marker line appears only when both url and name are present and non-empty,
                // and both values are HTML-encoded.
                if (Request["url"] != null && Request["url"] != "" && Request["name"] != null && Request["name"] != "")
                {
                    StringBT_All.Replace("{$Hope_pals$}", "&nbsp;&nbsp;标记名称：");
                    StringBT_All.Replace("{$Hope_pal$}", HttpUtility.HtmlEncode(Request["url"].ToString()));
                    StringBT_All.Replace("{$Hope_palname$}", HttpUtility.HtmlEncode(Request["name"].ToString()));
                }
                else
                {
                    StringBT_All.Replace("{$Hope_pals$}", "");
                    StringBT_All.Replace("{$Hope_pal$}", "");
                    StringBT_All.Replace("{$Hope_palname$}", "");
                }
                // The seller's user name is read again by product id and dropped into the
                // ShopDomainName pattern.
                StringBT_All.Replace("{$Hope_ShopUser$}", String.Format(ShopDomain, ((System.Object)exsql.YX_GetObj("select yx_user from yx_userinfo where yx_userid=(select yx_userid from yx_product where yx_id=" + System.Web.HttpContext.Current.Request["YX_MID"] + ")")).ToString()));
                StringBT_All.Replace("{$Hope_classid$}", ((System.Object)exsql.YX_GetObj("select YX_Class from yx_product where yx_id=" + System.Web.HttpContext.Current.Request["YX_MID"] + "")).ToString());
                StringBT_All.Replace("{$Hope_yx_zffs$}", yx_zffs.ToString());
                StringBT_All.Replace("{$Hope_proskin$}", proskin.ToString());
                StringBT_All.Replace("{$Pro_ID$}", id.ToString());
                // A flag of 0 shows the message history; any other value blanks it.
                if (optstart == 0)
                {
                    StringBT_All.Replace("{$Hope_Votes$}", HistoryStr.ToString());
                }
                else
                {
                    StringBT_All.Replace("{$Hope_Votes$}", "");
                }
                StringBT_All.Replace("{$Hope_Voteid$}", userid.ToString());
                if (optstart == 0)
                {
                    StringBT_All.Replace("{$Hope_xxjls$}", Hope_xxjl.ToString());
                }
                else
                {
                    StringBT_All.Replace("{$Hope_xxjls$}", "");
                }
                StringBT_All.Replace("{$Hope_gmf$}", Hope_gmfs);
                StringBT_All.Replace("{$yx_sysj$}", sysj);
                StringBT_All.Replace("{$yx_strxx$}", strxx);
                StringBT_All.Replace("{$yx_strsx$}", strsx);
                StringBT_All.Replace("{$strpinpai$}", strpinpai);
                StringBT_All.Replace("{$YX_struserinfo$}", strinfo);
                StringBT_All.Replace("{$YX_viewnum$}", YXviewnum.ToString());
                StringBT_All.Replace("{$YX_bx$}", strbx.ToString());
                StringBT_All.Replace("{$YX_area$}", strsf.ToString());
                StringBT_All.Replace("{$YX_xxqk$}", "" + xxqk + "");
                StringBT_All.Replace("{$YX_strgmfspic$}", strgmfspic);
                StringBT_All.Replace("{$YX_Proyfdyf$}", stryfdyf);
                StringBT_All.Replace("{$YX_Progmfs$}", strgmfs);
                StringBT_All.Replace("{$Hope_Show_Prokc$}", Prokc);
                StringBT_All.Replace("{$Hope_Show_ProID$}", id);
                StringBT_All.Replace("{$Hope_Show_ClassName$}", classname);
                StringBT_All.Replace("{$Hope_Show_ClassID$}", classid.ToString());
                StringBT_All.Replace("{$Hope_Show_ProSPic$}", YX_Spic);
                StringBT_All.Replace("{$Hope_Show_ProName$}", proname1);
                StringBT_All.Replace("{$Hope_Show_ProBianMa$}", probm);
                StringBT_All.Replace("{$Hope_Show_ProDw$}", prodw);
                StringBT_All.Replace("{$Hope_Show_ProWht$}", prowht);
                StringBT_All.Replace("{$Hope_Show_Procon$}", procon);
                StringBT_All.Replace("{$Hope_Show_ProXXcon$}", proxxcon);
                // The price text is parsed as a double and rounded to two places, so a top bid of
                // 135.456 shows as 135.46.
                StringBT_All.Replace("{$Hope_Show_ProPic$}", C1Round(Convert.ToDouble(prospric), 2).ToString());
                // The name, brand and class placeholders each get a trailing dash, so an empty
                // brand still yields a single dash.
                StringBT_All.Replace("{$Hope_Context$}", proname1 + "-");
                StringBT_All.Replace("{$Hope_Brand$}", strpinpairesult + "-");
                StringBT_All.Replace("{$Hope_Type$}", classname + "-");
                StringBT_All.Replace("{$Hope_Skin$}", CMS1.SitSkinName());
                //取团购还差的数量
                string str = "select sum(YX_Sumcount) from YX_OrderForm where YX_Proid=" + Convert.ToInt32(id) + "";
                DrabeTra.YX_sql YX_sql1 = new DrabeTra.YX_sql();
                // The group-buy shortfall is the target minus all ordered units; with a target of
                // 50 and 32 units ordered, 18 remain.
                Object numobj = YX_sql1.YX_GetObj(str);
                // An empty sum text, such as when there are no orders, leaves the shortfall at the
                // full target.
                if (numobj.ToString() != "")
                {
                    numobj = yx_num - Convert.ToInt32(numobj);
                }
                else
                {
                    numobj = yx_num;
                }
                String strsfzc = "";
                // Only a group-buy listing shows the shortfall line; all others get an empty
                // replacement.
                if (comity == "团购")
                {
                    strsfzc = "<div id=dnum name=dnum>还差<font color=red>" + numobj + "</font>件就可以团购了</div>";
                }
                else 
                {
                    strsfzc = "";
                }
                StringBT_All.Replace("{$yx_tgsl$}", strsfzc.ToString());

                // The finished page is written and the request ends here, so the page's own markup
                // is not rendered after it.
                Response.Write(StringBT_All.ToString());
                Response.End();
            }
            catch
            { }
            finally
            {
                mmrdr1.Close();
                mmrdr1.Dispose();
            }
        }
    }

    /// <summary>
    /// 启用四舍五入法
    /// </summary>
    private double C1Round(double value, int digit)
    {
        // The value is scaled by 10 to the power digit, shifted up by 0.5 and floored, so for
        // 3.14159 with digit 2 it is 314.159 + 0.5 = 314.659, floored to 314, giving 3.14.
        double vt = System.Math.Pow(10, digit);
        double vi = value * vt;
        // Flooring after adding 0.5 rounds halves upward, toward positive infinity: 2.5 with digit
        // 0 gives 3 and -2.5 gives -2.
        vi += 0.5;
        return (System.Math.Floor(vi) / vt);
    }

    public string defaultskin()
    {
        // The skin marked yx_default=1 gives procss/<content>.css; with no such row the path is
        // procss/skin1.css.
        object anob = exsql.YX_GetObj("select yx_skincontent from yx_proskin where yx_default=1");
        string str = "";
        if (anob != null)
        {
            str = "procss/" + anob.ToString() + ".css";
        }
        else
        {
            str = "procss/skin1.css";
        }
        return str;
    }
    //统计评价数
    public int js(int usertype, string pjtype, int days, int xcdays)
    {
        String jssql = "";
        int num = 0;

        // A window of 7 days counts only records dated within the last 7 days, optionally limited
        // to one rating type.
        if (days == 7)
        {
            if (pjtype == "")
            {
                jssql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
            }
            else
            {
                jssql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
            }
        }
        else if (days == 360)
        {
            // A window of 360 days applies no date limit and counts every record of the role for
            // the seller, so xcdays is unused in this branch.
            if (pjtype == "")
            {
                jssql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selluserid='" + userid + "'";
            }
            else
            {
                jssql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + userid + "'";
            }
        }
        else
        {
            // Any other window counts records in the last days days, minus those of the given
            // rating type dated within the last xcdays days.
            if (pjtype == "")
            {
                jssql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
            }
            else
            {
                jssql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
            }
        }

        // The count always uses the seller id held in the userid field, which must already be
        // loaded from the product.
        num = exsql.YX_Execint(jssql);
        return num;
    }
    public void Confirm(string str_Message, string btn_Redirect_Flow, string btn_Redirect_Self, System.Web.UI.Page page)
    {

        // The script is registered under an empty key and clicks one of two named buttons in the
        // first form, chosen by the result of the dialog call.
        page.RegisterStartupScript("", "<script> if (alert('" + str_Message + "')==true){document.forms(0)." + btn_Redirect_Flow + ".click();}else{document.forms(0)." + btn_Redirect_Self + ".click();}</script>");
    }

}
