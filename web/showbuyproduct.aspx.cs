/*
 * Renders the detail page for a buy-request listing identified by YX_MID, and on the same URL also
 * handles two actions: adding the listing to the logged-in user's favorites and posting a comment,
 * each of which writes a row, shows a message and ends the response. Otherwise Page_Load records
 * the id in a showpro history cookie and loads the listing through SolsaLio_Product. It then
 * builds HTML fragments for the dates, countdown, region, condition, brand, attributes, poster
 * profile and the five newest comments. Next it picks a skin stylesheet, increments the view
 * count, expands the show_buyproduct template through DrabeTra_CMS and replaces its placeholders
 * with those fragments before writing it out. The shared exsql connection is opened early in
 * Page_Load and must be open before defaultskin or any other query runs, while the two
 * shop-comment helpers take the seller from the uin parameter instead of YX_MID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Drawing;
/// <summary>
/// 详细页面
/// </summary>
public partial class showbuyproduct : System.Web.UI.Page
{
    /// <summary>
    /// Public fields carry values and HTML fragments from Page_Load to the template substitution at
    /// its end; the page markup itself is not rendered, because the response is ended right after
    /// the template is written.
    /// </summary>
    public string proname1;
    public string procon;
    public string YX_Spic;
    public string prospric;
    public string classname;
    public string Prokc;
    public string strsf;
    public string strcs;
    public string strbx;
    public string strpinpai;
    public string pinpai;
    public string strsx;
    public string strsxid;
    public string YX_sj;
    public string strxx;
    public string sysj;
    public string proskin;
    /// <summary>
    /// Read from the current request when the page object is constructed, so it holds the same
    /// YX_MID value that Page_Load checks; it stays a string and is converted to Int16 or Int32
    /// wherever a query needs it.
    /// </summary>
    public string id = HttpContext.Current.Request["YX_MID"];
    /// <summary>
    /// One helper per page request; its connection is opened in Page_Load and reused by every query
    /// in this class, including defaultskin and the shop-comment helpers.
    /// </summary>
    DrabeTra.YX_sql exsql = new DrabeTra.YX_sql();
    StringBuilder sql = new StringBuilder();
    //记录历史新建的cooki
    HttpCookie Cooki = new HttpCookie("showpro");

    /// <summary>
    /// Integer fields filled from the listing record; userid is the poster's user id and is
    /// compared with the viewer's id to choose between reply and delete links or the comment form.
    /// </summary>
    public int classid;
    public int YXProyb;
    public int yx_sf;
    public int yx_cs;
    public int YXviewnum;
    public int userid;
    public int YX_Proyxq;
    public int skinid;
    public int yx_zt;
    public int kcnum;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, including postbacks, before the IsPostBack branch.
        DrabeTra.DrabeTra_fc.Check_num(Request["YX_MID"]);
        // All work happens on the first request; a postback does nothing beyond the id check
        // above.
        if (!IsPostBack)
        {
            //当前登录用户名
            int buyvUser = 0;
            string buyvUsername = "";
            if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                // Convert.ToInt32 turns a missing CH_userid value (null) into 0, which later marks
                // the viewer as anonymous, and a non-numeric value throws; the user name is passed
                // through Decrypt before use.
                buyvUser = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
                buyvUsername = RALTAFEN.ProductPages.ProductCMS.Decrypt(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]);
            }
            //收藏
            exsql.Open();
            DrabeTra.DrabeTra_fc.Check_num(id);
            DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();//CMS类
            string proname = "";
            if (Request.QueryString["Proname"] != null)
            {
                proname = Request.QueryString["Proname"];
            }
            string strSql;
            //收藏
            if (Request.QueryString["Flag"] != "" && proname !="")
            {
                if (buyvUsername == null || buyvUsername == "")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "Default.aspx");
                    // Response.End stops the request here by throwing ThreadAbortException, so the
                    // else branch never runs for an anonymous user.
                    Response.End();
                }
                else
                {
                    strSql = "insert into YX_Collection (YX_CollUser,YX_CollName,YX_CollID,YX_CollTime) values (@YX_CollUser,@YX_CollName,@YX_CollID,@YX_CollTime)";
                    SqlCommand cmd = new SqlCommand(strSql, exsql.con);
                    cmd.Parameters.Add(new SqlParameter("@YX_CollUser", SqlDbType.VarChar, 50));
                    cmd.Parameters["@YX_CollUser"].Value = buyvUsername.ToString();
                    cmd.Parameters.Add(new SqlParameter("@YX_CollName", SqlDbType.VarChar, 50));
                    cmd.Parameters["@YX_CollName"].Value = proname;
                    cmd.Parameters.Add(new SqlParameter("@YX_CollID", SqlDbType.SmallInt));
                    // The id is sent as SmallInt, so Convert.ToInt16 throws OverflowException for
                    // ids above 32767, e.g. YX_MID=40000.
                    cmd.Parameters["@YX_CollID"].Value = Convert.ToInt16(id);
                    cmd.Parameters.Add(new SqlParameter("@YX_CollTime", SqlDbType.DateTime));
                    cmd.Parameters["@YX_CollTime"].Value = DateTime.Now;
                    cmd.ExecuteNonQuery();
                    // After the message the response is ended, so the detail page is not rendered
                    // for a favorite request.
                    DrabeTra.DrabeTra_fc.Show_Msg("成功收藏！", "ShowbuyProduct.aspx?YX_MID=" + id + "");
                    Response.End();
                }
            }

            //留言评论
            string msg = "";
            // Request["action"] searches the query string, form, cookies and server variables; any
            // non-empty value selects the comment path, and the form built below posts action=ly.
            if (Request["action"] != null && Request["action"] != "")
            {
                msg = "ly";//留言评论 
            }
            string strSqly;
            //留言评论
            if (msg == "ly")
            {
                // The content check comes before the login check, so an empty submission ends with
                // the content message even for an anonymous user.
                if (Request.Form["leavemsgarea"] == null || Request.Form["leavemsgarea"]=="")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请填写留言评论内容！");
                    Response.End();
                }
                if (buyvUsername == null || buyvUsername == "")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "yx_viplogin.aspx");
                    Response.End();
                }
                else
                {
                    // YX_voidType is fixed at 1; the comment-list query below selects only type 1,
                    // which is how these rows appear on this page.
                    strSqly = "insert into yx_vote (YX_voidType,YX_SellUser,YX_ProID,YX_VoidhfTime,YX_voteContent,YX_maiuser) values (1,@YX_SellUser,@YX_ProID,@YX_VoidhfTime,@YX_voteContent,@YX_maiuser)";
                    SqlCommand cmd = new SqlCommand(strSqly, exsql.con);
                    cmd.Parameters.Add(new SqlParameter("@YX_SellUser", SqlDbType.Int));
                    // yx_user comes from the hidden field in the comment form, which carries the
                    // listing poster's userid, while YX_maiuser holds the commenting viewer's id.
                    cmd.Parameters["@YX_SellUser"].Value = Convert.ToInt32(Request["yx_user"]);
                    cmd.Parameters.Add(new SqlParameter("@YX_ProID", SqlDbType.Int));
                    cmd.Parameters["@YX_ProID"].Value = Convert.ToInt32(id);
                    cmd.Parameters.Add(new SqlParameter("@YX_VoidhfTime", SqlDbType.DateTime));
                    cmd.Parameters["@YX_VoidhfTime"].Value = DateTime.Now;
                    cmd.Parameters.Add(new SqlParameter("@YX_voteContent", SqlDbType.Text));
                    cmd.Parameters["@YX_voteContent"].Value = Request["leavemsgarea"].ToString();
                    cmd.Parameters.Add(new SqlParameter("@YX_maiuser", SqlDbType.Int));
                    cmd.Parameters["@YX_maiuser"].Value = buyvUser;
                    cmd.ExecuteNonQuery();
                    DrabeTra.DrabeTra_fc.Show_Msg("留言评论成功！", "ShowbuyProduct.aspx?YX_MID=" + id + "");
                    Response.End();
                }
            }
            //记录COOKIES历史访问产品编号
            Cooki.Value = "0";
            Response.Cookies.Add(Cooki);
            // The ?? operator falls back to Cooki itself when the request has no showpro cookie,
            // keeping the "0" set just above.
            Cooki.Value = (Request.Cookies["showpro"] ?? Cooki).Value;
            Response.Cookies.Add(Cooki);
            // The indexer returns a showpro cookie from the response collection, which is the
            // Cooki object added above, so appending to aCookie changes the value that is sent.
            HttpCookie aCookie = Response.Cookies["showpro"];
            aCookie.Value = aCookie.Value + "," + id;
            // Expiry is set on that same object, making it a ten-minute persistent cookie; without
            // it the cookie would last only for the browser session.
            Cooki.Expires = DateTime.Now.Add(TimeSpan.FromMinutes(10));
            //产品基本信息
            int YieldCurrentDay = Convert.ToInt16(Request["YX_MID"]);
            DrabeTra.SolsaLio_Product _Product = new DrabeTra.SolsaLio_Product();
            // Loads the listing into _Product's properties; everything below through skinid reads
            // from them.
            _Product.SelectBuyPro(YieldCurrentDay);
            yx_zt = _Product.YXsj;
            YX_sj = _Product.addsj;
            YX_Proyxq = _Product.YXProyxq;
            DateTime sjsj = Convert.ToDateTime(YX_sj);
            // The end time is the start time plus YX_Proyxq days, e.g. a listing with YX_Proyxq 30
            // ends 30 days after its start time.
            DateTime exodata = sjsj.AddDays(YX_Proyxq);
            DateTime datasj = DateTime.Now;
            TimeSpan ts = exodata.Subtract(datasj);
            // strxx starts null; += treats null as empty, so the result is just the two list
            // items.
            strxx += " <LI><B>开始时间：</B> " + YX_sj + " </LI>";
            strxx += " <LI><B>结束时间：</B> " + exodata.ToString() + " </LI>";
            //倒计时时间
            int daojishi = _Product.Getprosj(YX_sj, YX_Proyxq);
            StringBuilder shjian = new StringBuilder();
            shjian.Append("<script type='text/javascript' src='Include/showtime.js' charset='gb2312'></script>\r\n            <span id='time2'></span>\r\n            <script>");
            shjian.Append("showtime('time2'," + daojishi + ",1);</script>");
            sysj = shjian.ToString();

            //产品价格
            prospric = _Product.YXProPrice.ToString();

            //地区
            yx_sf = _Product.YXProsf;
            yx_cs = _Product.YXProcs;
            //省份的所属名称
            if (yx_sf != 0)
            {
                strsf = DrabeTra.DrabeTra_CMS.province(yx_sf);

            }
            //城市的所属名称
            if (yx_cs != 0)
            {
                strcs = DrabeTra.DrabeTra_CMS.province(yx_cs);
            }
            //地区显示方式
            strsf = strsf + strcs;
            //产品属性
            YXProyb = _Product.YXProyb;
            //产品属性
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
            //浏览量
            YXviewnum = _Product.YXViewNum;
            //产品名
            proname1 = _Product.YXProductName;
            //产品简介
            procon = _Product.YXProCon;
            //产品类别
            classid = _Product.YXClass;//获取产品类别ID
            //缩略图
            YX_Spic = _Product.YXSpic;
            // Only an empty string is replaced by the placeholder image; a null thumbnail stays
            // null.
            if (YX_Spic == "")
            {
                YX_Spic = "images/nopic.gif";
            }
            //产品库存
            Prokc = _Product.YXKcNum.ToString();
            //发布者ID
            userid = _Product.YXUserid;
            //产品品牌
            pinpai = _Product.YXPinPai;
            //产品属性
            strsxid = _Product.YXProsxid;

            //皮肤
            skinid = _Product.YXproskin;

            //类别名称
            string strlb = "select YX_ClassName,YX_ID from YX_ProductClass where YX_ID=" + classid;
            SqlDataReader dr1 = exsql.Re_dr(strlb);
            if (dr1.Read())
            {
                classname = "<a href=\"browse_offer.aspx?classid=" + dr1[1].ToString() + "\">" + dr1[0].ToString() + "</a>";
            }
            dr1.Close();
            //头息
            string str5;
            str5 = "select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,yx_usertname,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid + "";
            SqlDataReader dr;
            dr = exsql.Re_dr(str5);
            string struserinfoer = "";
            string qq = "";
            try
            {
                if (dr.Read())
                {
                    // A DBNull QQ column becomes "" through ToString, so the empty test is what
                    // skips the contact widget; dis_userQQ is given the login name, not the QQ
                    // value.
                    if (dr["yx_userqq"].ToString() != null && dr["yx_userqq"].ToString() != "")
                    {
                        qq = Cms.dis_userQQ(dr["yx_user"].ToString());
                    }
                    struserinfoer = dr["yx_user"].ToString();
                    // The poster's nickname and login name are encoded for the link; both credit
                    // columns go through Convert.ToInt32, which throws for DBNull, and the catch
                    // below rethrows with the same message and the original as inner exception.
                    struserinfoer = "<DIV id=CommInfo><DIV id=UserInfoHead><B>买家信息 </B></DIV><DIV id=UserInfo><DIV id=sellerShow>买家昵称：<SPAN id=sellerName>&nbsp;" + "<A title=\"" + HttpUtility.HtmlEncode(dr["yx_nickname"].ToString()) + "\" href=infouser.aspx?uin=" + HttpUtility.UrlEncode(dr["yx_user"].ToString()) + " target=_blank>" + HttpUtility.HtmlEncode(dr["yx_nickname"].ToString()) + " </A></SPAN></DIV><DIV>咨询买家： <SPAN align=left>"+qq+"</SPAN> </DIV><DIV>卖家信用： <SPAN align=left>"+dr["yx_credit"] +"&nbsp;"+ Cms.credit(Convert.ToInt32(dr["yx_credit"])) + "</SPAN> </DIV><DIV>买家信用： <SPAN align=left>"+dr["yx_bcredit"]+"&nbsp;" + Cms.credit(Convert.ToInt32(dr["yx_bcredit"]))+ "</SPAN> </DIV>";
                    struserinfoer = struserinfoer + "<DIV>最近登录： " + dr["yx_logintime"].ToString() + " </DIV><DIV>注册时间： " + dr["YX_Regtime"].ToString() + " </DIV>";
                    // The data reader indexer returns DBNull rather than null for an empty column,
                    // so the first test is always true and the badge depends only on
                    // YX_Authentication equal to 1.
                    if (dr["yx_sfzpic"] != null && Convert.ToInt32(dr["YX_Authentication"]) == 1)
                    {
                        struserinfoer = struserinfoer + "<DIV>认证信息：<img alt='身份证认证' src=images/idcard.gif></DIV>";
                    }
                    else
                    {
                        struserinfoer = struserinfoer + "<DIV>认证信息：暂未认证</DIV></DIV></DIV>";
                    }
                    struserinfoer += "<DIV id=userInfoShop><A href=browse_offer.aspx><img src=images/info_btn_buypro.gif></A></DIV>";
                }
            }
            catch (Exception err)
            {
                throw new Exception(err.Message, err);
            }
            finally
            {
                // The reader is closed in finally so the shared connection can run the next query
                // even when building the profile throws.
                dr.Close();
                dr.Dispose();
            }

            //品牌
            string strpinpaiDR = "";
            // "0" is treated like an empty brand; Convert.ToInt32 throws for a non-numeric brand
            // value.
            if (pinpai != null && pinpai != "" && pinpai != "0")
            {
                string strpinname = "select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "";
                strpinpai = exsql.YX_GetObj(strpinname).ToString();
                // The plain brand name is kept separately for {$Hope_Brand$}, while strpinpai is
                // wrapped in the labelled DIV.
                strpinpaiDR = strpinpai;
                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品　　牌：</SPAN>" + strpinpai + "</DIV>";
            }
            //产品属性
            string strsjid = "";
            string strsxname = "";
            if (strsxid != null && strsxid != "")
            {
                // strsxid is a comma list of attribute value ids; each non-zero id costs two
                // lookups, one for its parent's name and one for its own name. Example: "12,0,15"
                // yields two list items, for 12 and 15, and the 0 is skipped.
                string[] sxid = strsxid.Split(new Char[] { ',' });
                for (int i = 0; i < sxid.Length; i++)
                {
                    if (sxid[i] != "0")
                    {
                        strlb = "select yx_name from yx_prosx where yx_id=(select yx_parentid from yx_prosx where yx_id=" + sxid[i] + ") ";
                        strsjid = exsql.YX_GetObj(strlb).ToString();//第一级属性
                        strlb = "select yx_name from yx_prosx where yx_id=" + sxid[i] + "";
                        strsxname = exsql.YX_GetObj(strlb).ToString();//第二级属性
                        strsx = strsx + "<LI class= title=" + strsjid + "><B>" + strsjid + "：</B>" + strsxname + " </LI>";
                    }
                }
            }
            //留言评论
            string strLy;
            // Takes at most five type-1 comments for this listing, joined to yx_userinfo on the
            // commenter to get yx_user; both branches below append the same ordering, newest reply
            // time first.
            strLy = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + Convert.ToInt32(id) + " and yx_voidtype=1 ";
            if (buyvUser == userid)
            {
                strLy = strLy + " order by yx_voidhftime desc";
            }
            else
            {
                strLy = strLy + " order by yx_voidhftime desc";
            }
            SqlDataReader dvote;
            dvote = exsql.Re_dr(strLy);
            StringBuilder sber = new StringBuilder();
            int vcount = 0;
            string strcolor = "";
            try
            {
                while (dvote.Read())
                {
                    // Alternates backgrounds: comments 0, 2 and 4 get white, 1 and 3 light gray.
                    if (vcount % 2 == 0)
                    {
                        strcolor = "#ffffff";
                    }
                    else { strcolor = "#F8F8F8"; }
                    sber.Append("<table width='100%' border=0 bgcolor="+strcolor+"><tr><td align=left><a href=../infouser.aspx?uin=" + HttpUtility.UrlEncode(dvote["yx_user"].ToString()) + ">" + HttpUtility.HtmlEncode(dvote["yx_user"].ToString()) + "</a></td><td width=130>");
                    //卖家回复
                    if (buyvUser == userid)
                    {
                        if (dvote["yx_hfContent"].ToString() == "")
                        {
                            sber.Append("<a href=../yx_provotere.aspx?buyproif=yes&proid=" + id + "&voteid=" + Convert.ToInt32(dvote["yx_id"]) + " ><img border=0 src=../images/comm_btn_reply.gif></a>&nbsp;<a href=../yx_provotere.aspx?buyproif=yes&Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(dvote["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");
                        }
                        else 
                        {
                            sber.Append("<a href=../yx_provotere.aspx?buyproif=yes&Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(dvote["yx_id"]) + " ><img src=../images/comm_btn_delete.gif></a>");
                     }

                    }
                    sber.Append("</td></tr><tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;"+HttpUtility.HtmlEncode(dvote["yx_votecontent"].ToString())+"</td><td width=130 style='color:#959595'>["+dvote["yx_votetiem"]+"]</td></tr>");
                    sber.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dvote["yx_hfContent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + dvote["yx_voidhftime"] + "]</td></tr></table>");
                    vcount += 1;
                }
                //显示留言界面
                if (buyvUser != userid)
                {
                    if (buyvUser == 0)
                    {
                        sber.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给买家留言 :)");
                    }
                    else
                    {
                        sber.Append("<form action=# method=post><input type=hidden name=YX_MID value=" + id + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action><TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");
                        sber.Append("<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：（字数在2~120之间）</TD><TD align=right></TD></TR><TR><TD align=middle colSpan=2><DIV id=hide_msg></DIV><TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD></TR><TR><TD height=24 colspan=2 align=center><INPUT type=submit value= 确　定  name=Submit><INPUT type=reset value= 清　空  name=Submit></TD></TR></TBODY></TABLE></Form>");
                    }
                }
            }
            catch
            {
            }
            finally
            {
                dvote.Close();
                dvote.Dispose();
            }
            //皮肤文件设定   
            if (skinid != 0)
            {
                proskin = "procss/skin2.css";
                object skincontent = exsql.YX_GetObj("select yx_skincontent from yx_proskin where YX_id=" + skinid + "");
                if (skincontent != null)
                {
                    proskin = "procss/" + skincontent.ToString() + ".css";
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
            //增加浏览量
            string strliu = "update YX_buyProduct set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt16(id) + "";
            exsql.YX_ExecSql(strliu);
            string htmlString = "";
            StringBuilder builder = new StringBuilder();
            DrabeTra.DrabeTra_CMS hopeweb = new DrabeTra.DrabeTra_CMS();
            // The template is loaded by name and passed through four tag-expansion steps in this
            // order, each taking the previous output; the page-specific placeholders below are
            // replaced only afterwards.
            htmlString = hopeweb.GetAllTag("show_buyproduct");
            htmlString = hopeweb.GetUserTag(htmlString);
            htmlString = hopeweb.ReplaceHtmlTag(htmlString);
            htmlString = hopeweb.GetStaticTag(htmlString);
            builder.Append(htmlString);
            //加上保存到浏览器上
            if (Request["url"] != null && Request["url"] != "" && Request["name"] != null && Request["name"] != "")
            {
                builder.Replace("{$Hope_pals$}", "&nbsp;&nbsp;标记名称：");
                builder.Replace("{$Hope_pal$}", HttpUtility.HtmlEncode(Request["url"].ToString()));
                builder.Replace("{$Hope_palname$}", HttpUtility.HtmlEncode(Request["name"].ToString()));
            }
            else
            {
                builder.Replace("{$Hope_pals$}", "");
                builder.Replace("{$Hope_pal$}", "");
                builder.Replace("{$Hope_palname$}", "");
            }
            // Looks up the poster's nickname through the listing row; the same query runs again to
            // fill the placeholder, and when none is found the placeholder is emptied.
            if (exsql.YX_GetObj("select yx_nickname from yx_userinfo where yx_userid=(select yx_userid from yx_buyproduct where yx_id=" + Convert.ToInt32(id) + ")") != null)
            {
                builder.Replace("{$Hope_ShopUser$}", HttpUtility.HtmlEncode(exsql.YX_GetObj("select yx_nickname from yx_userinfo where yx_userid=(select yx_userid from yx_buyproduct where yx_id=" + Convert.ToInt32(id) + ")").ToString()));
            }
            else
            {
                builder.Replace("{$Hope_ShopUser$}", "");
            }
            builder.Replace("{$Hope_classid$}", exsql.YX_GetObj("select YX_Class from yx_buyproduct where yx_id=" + Convert.ToInt32(id) + "").ToString());
            builder.Replace("{$Hope_proskin$}", proskin.ToString());
            builder.Replace("{$Hope_LyContent$}", sber.ToString());
            builder.Replace("{$Hope_Voteid$}", userid.ToString());

            builder.Replace("{$yx_sysj$}", sysj);
            builder.Replace("{$yx_strxx$}", strxx);
            builder.Replace("{$yx_strsx$}", strsx);
            builder.Replace("{$strpinpai$}", strpinpai);
            builder.Replace("{$YX_struserinfo$}", struserinfoer);
            builder.Replace("{$YX_viewnum$}", YXviewnum.ToString());
            builder.Replace("{$YX_bx$}", strbx.ToString());
            builder.Replace("{$YX_area$}", strsf.ToString());
            builder.Replace("{$yx_num$}", Prokc);
            builder.Replace("{$Hope_Show_ProID$}",id);
            builder.Replace("{$Hope_Show_ClassName$}", classname);
            builder.Replace("{$Hope_Show_ClassID$}", classid.ToString());
            builder.Replace("{$Hope_Show_ProSPic$}", YX_Spic);
            builder.Replace("{$Hope_Show_ProName$}","[求购]"+proname1);
            builder.Replace("{$Hope_Show_Procon$}", procon);
            // The price string is parsed back to a double and rounded to two decimals with
            // C1Round.
            builder.Replace("{$Hope_Show_ProPic$}", C1Round(Convert.ToDouble(prospric), 2).ToString());
            builder.Replace("{$Hope_Context$}", "[求购]" + proname1 + "-");
            builder.Replace("{$Hope_Brand$}", strpinpaiDR);
            builder.Replace("{$Hope_Type$}", "-" + classname + "-求购商品-");
            builder.Replace("{$Hope_Skin$}", hopeweb.SitSkinName());
            //模板结束
            Response.Write(builder.ToString());
            Response.End();
        }
    }

    #region 读取记录集/影响行数
    private object YX_PROCEDURE_DataReader(string p, DrabeTra.YX_sql.YX_ProceducreParameter[] yX_ProceducreParameter)
    {
        throw new Exception("The method or operation is not implemented.");
    }
    #endregion


    #region 四舍五入
    /// <summary>
    /// 四舍五入 
    /// </summary>
    /// <param name="value">要操作数字</param>
    /// <param name="digit">小数点后位数</param>
    /// <returns>返回值</returns>
    private double C1Round(double value, int digit)
    {
        // Rounds half upward: scale by 10^digit, add 0.5, floor, scale back. Example: 3.456 with
        // digit 2 gives 345.6, then 346.1, floor 346, result 3.46; -1.235 gives -123.5, then -123,
        // result -1.23, so halves go toward positive infinity.
        double vt = Math.Pow(10, digit);
        double vx = value * vt;
        vx += 0.5;
        return Math.Floor(vx) / vt;
    }
    #endregion
    /// <summary>
    /// Returns the stylesheet path of the yx_proskin row flagged yx_default=1, or procss/skin1.css
    /// when no such row is found; it needs exsql already open, which Page_Load ensures before
    /// calling it.
    /// </summary>
    public string defaultskin()
    {
        object yx_skincontent = exsql.YX_GetObj("select yx_skincontent from yx_proskin where yx_default=1");
        string strsm = "";
        if (yx_skincontent != null)
        {
            strsm = "procss/" + yx_skincontent.ToString() + ".css";
        }
        else
        {
            strsm = "procss/skin1.css";
        }
        return strsm;
    }
    //店铺留言
    private string Hope_ShopVote()
    {
        // Builds the comment form only when the login cookie exists and its decrypted user name is
        // non-empty; otherwise a login notice is returned.
        if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] != null && RALTAFEN.ProductPages.ProductCMS.Decrypt(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()]["CH_username"])!="")
        {
            StringBuilder sb1=new StringBuilder();
            // The form posts back to this page with the uin value URL-encoded and Action=Save.
            sb1.Append("<FORM onsubmit='return checkleavemsg()' method='post' action='?uin=" + Server.UrlEncode(Request["uin"]) + "&Action=Save'>");
            //留言
            sb1.Append("<SPAN \r\n                id=html_tem_msgPage>\r\n                <DIV><IMG height='11' src='{$Hope_SitUrl$}{$Hope_Skin$}images/logo_question.gif' width='16'>咨询或评论:(字数在2~250之间）</DIV>\r\n                <DIV>\r\n                  <textarea onKeyUp='CountWord(this,200) ' tabindex='1' name='leavemsgarea' rows='10' cols='50' id='leavemsgarea'></textarea>\r\n                </DIV>\r\n                <DIV>请输入右侧验证码:<INPUT tabIndex='2' id='verifycode' maxLength='4' size='16' name='verifycode' msg='附加码长度为4字节' min='4'><iframe height='40' id='ifrm' width='70' frameborder='0' scrolling='no' src='include/Image.aspx' ></iframe><span onclick='refreshImg()' style='cursor:hand'>刷 新</span><a name='nn1'></a></DIV>\r\n                <DIV>\r\n                  <INPUT tabIndex='3' type='submit' value='确 定' name='Submit'>\r\n                  <INPUT tabIndex='4' type='reset' value=' 清 空 ' name='Submit'>");
            // Single quotes in uin are doubled before it is placed inside the quoted SQL literal;
            // sellid carries the user id of the uin account and maiid the viewer's id from the
            // cookie.
            sb1.Append("<input name='sellid' type='hidden' value='" + exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + (Request["uin"] ?? "").Replace("'", "''") + "'") + "' />");
            sb1.Append("<input name='maiid' type='hidden' value='" + Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()]["CH_userid"] + "' />");
            sb1.Append("</DIV>\r\n                    </FORM>");
            return sb1.ToString();
        }
        else
        {
            return "<p><p>---你还没有登录,留言请登陆!---" ;
            
        }
    }
    /// <summary>
    /// Builds the comment table for the seller named by uin: runs the ShowVote stored procedure
    /// with that user's id, looks up each commenter's login name per row, then appends a pager row
    /// and wraps everything in a table.
    /// </summary>
    private string Hope_ShopVoteContent()
    {
        DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();//CMS类
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        int uid = exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + (Request["uin"] ?? "").Replace("'", "''") + "'");
        // One input parameter, @Uid, a 4-byte int holding uid, is passed to ShowVote.
        DrabeTra.YX_sql.YX_ProceducreParameter[] paras = new DrabeTra.YX_sql.YX_ProceducreParameter[1];
        paras[0].L_dbtPType = System.Data.SqlDbType.Int;//存储过程参数数据类型
        paras[0].L_iPSize = 4;//存储过程参数大小
        paras[0].L_obPValue = uid;//存储过程参数值
        paras[0].L_pdDirection = System.Data.ParameterDirection.Input;//存储过程参数的类型（输入、输出）
        paras[0].L_strPName = "@Uid";//存储过程参数名称
        //执行带参存储过程部分就这样了
        DataSet ds = exsql.YX_PROCEDURE_DataSet("ShowVote", paras);
        DataTable dt = ds.Tables[0];
        string strbyyh="";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow row = dt.Rows[i];
            strbyyh = exsql.YX_GetObj("select YX_User from YX_Userinfo where YX_Userid=" + Convert.ToInt32(row["YX_maiuser"])).ToString();
            // Rows alternate by position: the 2nd, 4th and later even comments use class shopvote2
            // and show the name with a colon, the odd ones use shopvote1; every reply row uses
            // shopvote2.
            if (((i + 1) % 2) == 0)
            {
                builder.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>" +HttpUtility.HtmlEncode(strbyyh) + ":</td><td>" + HttpUtility.HtmlEncode(row["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>["+row["YX_votetiem"].ToString()+"]</td></tr>");
                builder.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>求购者回复：</td><td>" + HttpUtility.HtmlEncode(row["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + row["YX_voidhftime"].ToString() + "]</td></tr>");
            }
            else
            {
                builder.Append("<tr class='shopvote1' height='25'><td width='15%' align=center>" + HttpUtility.HtmlEncode(strbyyh) + "</td><td>" + HttpUtility.HtmlEncode(row["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + row["YX_votetiem"].ToString() + "]</td></tr>");
                builder.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>求购者回复：</td><td>" + HttpUtility.HtmlEncode(row["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + row["YX_voidhftime"].ToString() + "]</td></tr>");
            }
        }
        // startnum defaults to 0 when absent; a non-numeric value makes Convert.ToInt32 throw.
        int startNum = 0;
        if (HttpContext.Current.Request.QueryString["startnum"] != null)
            startNum = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());

        // The seller id is looked up again from uin, and n counts all comments addressed to that
        // seller, regardless of type, for Pager1 with 6 as its third argument.
        int us = exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + (Request["uin"] ?? "").Replace("'", "''") + "'");
        int n = exsql.YX_Execint("select count(*) from YX_Vote where YX_SellUser=" + us + "");
        builder.Append("<tr><td colspan=3>" + Cms.Pager1(startNum, n, 6) + "</td></tr>");
        // The table tags are added around the rows last, by inserting at position 0 and at the
        // end.
        builder.Insert(0, "<table width='100%' cellpadding='0' cellspacing='0'>");
        builder.Insert(builder.Length, "</table>");
        
        return builder.ToString();
    }
}
