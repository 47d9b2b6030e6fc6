/*
 * Renders a shop owner's profile page on first load. The "infouser" template first goes through
 * the DrabeTra_CMS tag passes. Its placeholders are then filled with data for the account named by
 * the "uin" request value, and the result is written to the response. Each helper looks up that
 * account in YX_Userinfo or YX_Shop through the shared Exsql connection, which Page_Load opens
 * before calling any of them and closes afterwards. Opinion combines credit values with
 * good-review percentages that js counts from yx_sell.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;



public partial class infouser : System.Web.UI.Page     
{
     /// <summary>
     /// Set by Opinion from the joined user/shop row; stays 0 when no row matches.
     /// </summary>
     public int userid;
     /// <summary>
     /// Shared by every helper below; they rely on Page_Load having opened it.
     /// </summary>
     private DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
       
        // Only the first request renders; a postback writes nothing from here.
        if (!IsPostBack)
        {
            // tn is the "uin" value after DrabeTra_fc.newstr; it drives the nickname lookup and
            // Opinion.
            string tn = DrabeTra.DrabeTra_fc.newstr(Request["uin"]);
            Exsql.Open();
            string i_html = "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            DrabeTra.DrabeTra_CMS shop = new DrabeTra.DrabeTra_CMS();

            // The passes run in this order, with ReplaceHtmlTag applied once after the user tags
            // and again after the static tags.
            i_html = shop.GetAllTag("infouser");
            i_html = shop.GetUserTag(i_html);
            i_html = shop.ReplaceHtmlTag(i_html);
            i_html = shop.GetStaticTag(i_html);//产品标签
            i_html = shop.ReplaceHtmlTag(i_html);
            // From here on the placeholders are replaced in sb, and the output is rebuilt from sb
            // at the end.
            sb.Append(i_html);

            #region 赋值一些特殊的标签
            // The stored YX_User value for the requested name, with quotes doubled, is fetched and
            // passed to dis_userQQ.
            sb.Replace("{$Hope_ShopQQ$}", shop.dis_userQQ(Exsql.YX_GetObj("select yx_user from YX_Userinfo where YX_User='" + (Request["uin"] ?? "").Replace("'", "''") + "'").ToString()));//QQ地址
            sb.Replace("{$Hope_Skin$}", shop.SitSkinName());
            sb.Replace("{$Hope_Tname$}", DrabeTra.SolsaLio_ExcUser.User_column("YX_Userinfo", tn, "YX_Nickname", "YX_User").ToString());
            i_html = shop.GetStaticTag(i_html);
           
           
            sb.Replace("{$Hope_ShopUser$}", HttpUtility.HtmlEncode(Request["uin"]));//店主帐户
            sb.Replace("{$Hope_ShopArea$}", Hope_ShopArea());//店主地区
            // Hope_ShopInfo returns "" when the shop or its date is missing, because
            // Convert.ToString gives "" for null and DBNull. Each call runs two queries, so this
            // value is fetched twice.
            if (Hope_ShopInfo("YX_CreateShopTime") != "")
            {
                sb.Replace("{$Hope_ShopDate$}", Convert.ToDateTime(Hope_ShopInfo("YX_CreateShopTime")).ToString("yyyy-MM-dd"));//开店日期
            }
            else
            {
                sb.Replace("{$Hope_ShopDate$}", "");
            }
            sb.Replace("{$YX_ShopName$}", Hope_ShopInfo("YX_ShopName").ToString());//在线开店时填写的会员资料--店铺名称
            // Each of these falls back to a default text when the column is DBNull; see
            // Hope_UserInformation.
            sb.Replace("{$Hope_userLoginNum$}", Hope_UserInformation("yx_loginnum"));//登录次数
            sb.Replace("{$Hope_userLoginTime$}", Hope_UserInformation("yx_logintime"));//最后登录时间
            sb.Replace("{$Hope_userLoginIP$}", Hope_UserInformation("yx_LoginIP"));//最后登录IP
            sb.Replace("{$Hope_userPhoto$}", Hope_UserInformation("photo"));//用户头像
           
          
          
           
           
            sb.Replace("{$Hope_ShopContent$}", Hope_ShopContent()); //自定义的店铺信息                      
         
            //以下为公用标签
            sb.Replace("{$Hope_Context$}", HttpUtility.HtmlEncode(Request["uin"]));
            sb.Replace("{$Hope_Brand$}", "");//公用信息-优势品牌
            sb.Replace("{$Hope_Type$}", "-店铺用户信息-");            
            sb.Replace("{$Hope_ShopCssDirName$}", Hope_ShopCssDirName());
            // This second pass fills any {$Hope_Skin$} token introduced by values substituted
            // after the first pass, such as the shop content.
            sb.Replace("{$Hope_Skin$}", shop.SitSkinName());
           
            sb.Replace("{$Hope_Opinion$}", Opinion(tn));
            #endregion
            // A final static tag pass runs on the fully substituted text before it is written.
            i_html = shop.GetStaticTag(sb.ToString());
            Response.Write(i_html);
          
          
          
            // Close is reached only if every step above completed without throwing.
            Exsql.Close();
        }
    }


    /// <summary>
    /// 得到自定义的店铺信息HTML
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopContent()
    {
        string uname = DrabeTra.DrabeTra_fc.newstr(Request["uin"]);
        // Convert.ToInt32 maps a null result to 0, so an unknown name yields uid 0.
        int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uname + "'"));
        string strSql = "select YX_ShopContent from YX_Shop where YX_ShopUserId=" + uid + "";
        // Returns "" when the shop has no row or its content is null.
        return Convert.ToString(Exsql.YX_GetObj(strSql));
    }
    /// <summary>
    /// 得到店铺的信息
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopInfo(string zdname)
    {
        string uname = DrabeTra.DrabeTra_fc.newstr(Request["uin"]);
        int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uname + "'"));
        // zdname is placed into the select list as a column name; the shown callers pass
        // YX_CreateShopTime and YX_ShopName.
        string strSql = Convert.ToString(Exsql.YX_GetObj("select " + zdname + " from YX_Shop where YX_ShopUserId=" + uid + ""));
        return strSql;
    }
    /// <summary>
    /// 得到店铺地址资料
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopArea()
    {
        // Any failure returns "", for example a missing area value, fewer than two elements, or a
        // non-numeric id.
        try
        {
            string uname = DrabeTra.DrabeTra_fc.newstr(Request["uin"]);
            string ar = Exsql.YX_GetObj("select YX_Area from YX_Userinfo where YX_User='" + uname + "'").ToString();
            // ret_Arry is given ',' and the first two elements are read as area ids. For elements
            // "3" and "15" the result is the name of area 3, then "--", then the name of area 15.
            string[] strArry = DrabeTra.DrabeTra_fc.ret_Arry(ar, ',');
            string allArea = Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(strArry[0])).ToString() + "--" + Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(strArry[1])).ToString() + "";
            return allArea;
        }
        catch
        {
            return "";
        }
    }
    private string Hope_UserInformation(string FieldName)
    {
        string uname = DrabeTra.DrabeTra_fc.newstr(Request["uin"]);
        // The same query runs twice, once to test for DBNull and once to read the value. A null
        // photo becomes "images/nopic.gif", and any other null field becomes the placeholder
        // sentence.
        if (Exsql.YX_GetObj("select  " + FieldName + "  from yx_userinfo where yx_user='" + uname + "'") != DBNull.Value)
            return Exsql.YX_GetObj("select  " + FieldName + "  from yx_userinfo where yx_user='" + uname + "'").ToString();
        else
        {
            if (FieldName == "photo")
            {
                return "images/nopic.gif";
            }
            return "这家伙很懒什么都没有留下";
        }
    }
    /// <summary>
    ///得到css文件夹的名称
    /// </summary>
    /// <returns></returns>
    public string Hope_ShopCssDirName()
    {
        // Unlike the other helpers, this one calls ToString on the raw value, so a missing "uin"
        // throws here.
        string uname = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
        if (uname == "")
        {
            DrabeTra.DrabeTra_fc.Show_Msg("操作错误2", "Erro.aspx");
        }
        int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uname + "'"));
        // The nested select reads the shop's YX_ShopTemplate id, then that template's YX_Cssname.
        string strSql = "select YX_Cssname from YX_ShopTemplate where YX_id=(select YX_ShopTemplate from YX_Shop where YX_ShopUserID=" + uid + ") ";
        string Cssdirname = Convert.ToString(Exsql.YX_GetObj(strSql));
        return Cssdirname;
    }
    #region   基本信息 信用等级 
    /// <summary>
    ///  判断统计信息 
    /// </summary>
    /// <returns></returns>
    public string Opinion(string uname)
    {
        // Both calls use days 360, so they count every yx_sell row for the side without a date
        // filter. A zero total stays 0, which avoids a division by zero.
        float p1 = Convert.ToSingle(js(1, "", 360, 30));
        float p2 = Convert.ToSingle(js(2, "", 360, 30));
        if (p1 != 0)
        {
            // js returns an int, but dividing by the float total gives a fractional result; 45
            // good reviews out of 60 gives 75.
            p1 = (js(1, "好评", 360, 30) / p1) * 100;
        }
        if (p2 != 0)
        {
            p2 = (js(2, "好评", 360, 30) / p2) * 100;
        }

        DrabeTra.DrabeTra_CMS sk = new DrabeTra.DrabeTra_CMS();
        string Opinion = "";
        // When the name matches no joined user/shop row, nothing is read and "" is returned.
        string strSql = "select yx_userid,yx_credit,yx_bcredit from yx_userinfo a inner join YX_Shop b on a.YX_UserID=b.YX_SHOPUserID  where b.YX_SHOPuser='" + uname + "'";
        SqlDataReader dr = Exsql.Re_dr(strSql);
        if (dr.Read())
        {
            userid = Convert.ToInt32(dr["yx_userid"]);
            // The percentages are printed through float formatting, so 2 of 3 appears as 66.66667.
            // All four links point to creditrate.aspx with the same user id.
            Opinion = "<b>卖家信用：</b><a href=\"creditrate.aspx?userid=" + dr["yx_userid"].ToString() + "\">" + sk.credit(Convert.ToInt32(dr["yx_credit"])) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;卖家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + dr["yx_userid"].ToString() + "\">" + p1 + "%</a></SPAN><br><b>买家信用：</b><a href=\"creditrate.aspx?userid=" + dr["yx_userid"].ToString() + "\">" + sk.credit(Convert.ToInt32(dr["yx_bcredit"])) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;买家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + dr["yx_userid"].ToString() + "\">" + p2 + "%</a></SPAN>";
        }
        dr.Close();
        return Opinion;
    }
    /// <summary>
    /// 统计交易数据信息
    /// </summary>
    /// <param name="usertype">统计那一方的数据区分值 1 领取方 2 发送方</param>
    /// <param name="pjtype">好评率类型区分值</param>
    /// <param name="days">统计天数</param>
    /// <param name="xcdays">重复数据排除天数</param>
    /// <returns></returns>
    public int js(int usertype, string pjtype, int days, int xcdays)
    {
        // The shop owner's id stays 0 when no shop matches the requested name.
        string strSqlu = "select YX_SHOPUserID from YX_Shop where YX_SHOPuser='" + (Request["uin"] ?? "").Replace("'", "''") + "'";
        int uid = 0;
        SqlDataReader dr = Exsql.Re_dr(strSqlu);
        if (dr.Read())
        {
            uid = Convert.ToInt32(dr["YX_SHOPUserID"]);
        }
        dr.Close();
        string strSql = "";
        int jsok = 0;
        // For days 7, only rows from the last 7 days count. For days 360, there is no date filter
        // at all. Any other value counts rows within days but leaves out those from the last
        // xcdays.
        if (days == 7)
        {
            if (pjtype == "")
            {
                strSql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + uid + "'";
            }
            else
            {
                strSql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + uid + "'";
            }
        }
        else if (days == 360)
        {
            if (pjtype == "")
            {
                strSql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selluserid='" + uid + "'";
            }
            else
            {
                strSql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + uid + "'";
            }
        }
        else
        {

            if (pjtype == "")
            {
                // With days 30 and xcdays 7, rows from the last 30 days are counted minus those
                // from the last 7. The exclusion subquery still compares yx_pjtype with the empty
                // pjtype.
                strSql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + uid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + uid + "')";

            }
            else
            {
                strSql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + uid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + uid + "')";

            }

        }
        // YX_Execint returns the count(*) value as the result.
        jsok = Exsql.YX_Execint(strSql);
        return jsok;
    }
    #endregion
}
