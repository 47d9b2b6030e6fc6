/*
 * Renders a shop page for the member named by the "uin" query value, and first handles two
 * optional actions on the same request: Action=CollOk adds the shop to the logged-in visitor's
 * collection, and Action=Save stores a visitor's message to the seller after a verification-code
 * check. For a non-postback request, Page_Load checks that the user and the shop exist, reads the
 * shop row into the guastart, guafalg and shopdj fields, and loads the "showshop" template through
 * DrabeTra_CMS. It then replaces each {$...$} placeholder with HTML built by the helper methods.
 * Each helper looks up the shop owner again from Request["uin"] and uses the shared Exsql object,
 * and many of them close it in their finally blocks. A last GetStaticTag pass runs over the
 * assembled text before it is written to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using DrabeTra;
using RALTAFEN.ProductPages;

public partial class showShop : System.Web.UI.Page
{
    /// <summary>
    /// Shared by Page_Load and nearly every helper. Several helpers call Exsql.Close in finally
    /// blocks while Page_Load keeps issuing queries through it afterwards, so any new helper must
    /// work with the connection in whatever state the previous call left it.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    /// <summary>
    /// Used only to get the site base address (System_Http) for the guarantee badge image. The
    /// existence checks call SolsaLio_DB statically instead.
    /// </summary>
    DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
    /// <summary>
    /// Copied from yx_GuaStart. A value of 1 shows the guarantee badge in {$Hope_ShopGua$}, and any
    /// other value clears that placeholder.
    /// </summary>
    private int guastart;
    /// <summary>
    /// Copied from YX_SHOPFlag. Zero triggers the "waiting for administrator review" message.
    /// </summary>
    private int guafalg;
    private int shopdj;
    /// <summary>
    /// Set by Opinion to the yx_userid of the named member. It stays 0 when no user row is found.
    /// </summary>
    public int userid;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Every branch depends on "uin". A request without it skips straight to the error message
        // at the bottom.
        if (Request["uin"] != null)
        {
            // Only this copy is URL-decoded. The helpers read Request["uin"] again on their own.
            string UserName = Server.UrlDecode(Request["uin"].ToString());

            if (UserName == "")
            {
                DrabeTra_fc.Show_Msg("操作错误1", "Erro.aspx");
            }

            // Collect action. The visitor must carry the login cookie with a CH_username value.
            if (Request["Action"] == "CollOk")
            {
                // Both the cookie and its CH_username value are checked, so a cookie without the
                // name is treated as not logged in.
                if (Request.Cookies[ProductCMS.GetCookieName()] == null || Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"] == null)
                {
                    DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "Default.aspx");
                    Response.End();
                    return;
                }
                // The cookie stores the user name in encrypted form. The decrypted name is what
                // goes into YX_CollUser.
                string yxusername = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]);
                int id;
                string shopname;

                id = DrabeTra_fc.Checknumber(Request["ShopId"]);
                shopname = DrabeTra_fc.newstr(Request["Shopname"]);
                YX_sql collsql = new YX_sql();
                // Duplicate check on the pair of user name and collected id. The name goes through
                // SqlStr so a quote cannot end the literal, and id is already an int from
                // Checknumber.
                string sql = "select YX_CollUser,YX_CollID from YX_Collection where YX_CollUser='" + SqlStr(yxusername.ToString()) + "' and YX_CollID=" + id + "";

                SqlDataAdapter ad = new SqlDataAdapter(sql, collsql.con);
                DataSet ds = new DataSet();

                // SqlDataAdapter.Fill opens and closes the connection itself when it is closed, so
                // no explicit Open is needed here.
                ad.Fill(ds, "table1");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DrabeTra_fc.Show_Msg("此商品已收藏,不能重复收藏！", "ShowShop.aspx?uin=" + UserName);
                }
                else
                {
                    // The new collection row stores the visitor, the shop name and the id, with
                    // YX_TypeClass fixed at 1.
                    string sql2 = "insert into YX_Collection (YX_CollUser,YX_CollName,YX_CollID,YX_TypeClass) values ('" + SqlStr(yxusername) + "','" + SqlStr(shopname) + "'," + id + ",1)";
                    try
                    {
                        Exsql.YX_ExecSql(sql2);
                    }
                    catch
                    {
                        Exsql.Close();
                    }
                    finally
                    {
                        Exsql.Close();
                    }

                    DrabeTra_fc.Show_Msg("恭喜收藏成功", "showShop.aspx?uin=" + UserName);
                }
            }


            // Message action. The visitor is identified by the CH_userid cookie value, which is
            // compared and stored as the buyer id.
            if (Request["Action"] == "Save")
            {
                // The ternary avoids dereferencing a missing cookie, so a missing cookie and an
                // empty value both lead to the login prompt.
                string maiid = Request.Cookies[ProductCMS.GetCookieName()] == null ? null : Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"];
                if (string.IsNullOrEmpty(maiid))
                {
                    DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "Default.aspx");
                    Response.End();
                    return;
                }
                // The posted sellid and the cookie id are compared as strings. Equal values mean
                // the seller is writing to their own shop.
                if (Request.Form["sellid"].CompareTo(maiid) == 0)
                {
                    DrabeTra_fc.Show_Msg("自己不能给自己留言", "showshop.aspx?uin=" + UserName);
                    Response.End();
                }


                // iff becomes 1 only when a session code exists and matches the posted verifycode.
                // With no session code nothing is inserted and no message is shown.
                int iff = 0;
                string ss = Request["verifycode"];
                if (Session["CheckCode"] != null)
                {
                    if (ss != Session["CheckCode"].ToString())
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("验证码不正确！");
                        Response.End();
                        return;
                    }
                    else
                    {
                        iff = 1;
                    }
                }
                if (iff == 1)
                {
                    // A parameterized insert, unlike most queries in this page. sellid and maiid
                    // go through Convert.ToInt32, which throws on non-numeric text, and shopid is
                    // passed as the raw posted string for SqlClient to convert to BigInt.
                    string sqlstr = "insert into YX_Vote (YX_SellUser,YX_maiuser,YX_VoteContent,YX_ProID) values (@YX_SellUser,@YX_maiuser,@YX_VoteContent,@YX_ProID)";
                    SqlCommand cmd = new SqlCommand(sqlstr, Exsql.con);
                    cmd.Parameters.Add(new SqlParameter("@YX_SellUser", SqlDbType.BigInt, 8));
                    cmd.Parameters.Add(new SqlParameter("@YX_maiuser", SqlDbType.BigInt, 8));
                    cmd.Parameters.Add(new SqlParameter("@YX_VoteContent", SqlDbType.VarChar, 200));
                    cmd.Parameters.Add(new SqlParameter("@YX_ProID", SqlDbType.BigInt, 8));

                    cmd.Parameters[0].Value = Convert.ToInt32(Request.Form["sellid"]);
                    cmd.Parameters[1].Value = Convert.ToInt32(maiid);
                    cmd.Parameters[2].Value = Request.Form["leavemsgarea"];
                    cmd.Parameters[3].Value = Request.Form["shopid"];
                    try
                    {
                        // SqlCommand needs an open connection, unlike the adapter above, so Open
                        // is called explicitly before ExecuteNonQuery.
                        Exsql.Open();
                        cmd.ExecuteNonQuery();
                        Exsql.Close();
                    }
                    catch { } finally
                    {
                        Exsql.Close();
                    }
                    DrabeTra_fc.Show_Msg("留言成功", "showshop.aspx?uin=" + UserName);

                }
            }

            // Rendering happens only when the request is not a postback. The action branches above
            // run either way.
            if (!Page.IsPostBack)
            {
                Exsql.Open();

                if (!SolsaLio_DB.RetBoolUser(UserName))
                {
                    Server.Transfer("Erro.aspx");
                    Response.End();
                }
                if (!SolsaLio_DB.RetBoolUserShop(UserName))
                {
                    Server.Transfer("Erro.aspx");
                    Response.End();
                }
                // Reads the shop by owner user name. The five columns feed the checks and fields
                // below.
                SqlDataReader dr_shop = Exsql.Re_dr("select yx_shopclass,yx_shopid,YX_SHOPFlag,yx_GuaStart,YX_Shopdj from YX_Shop where yx_shopuser='" + SqlStr(UserName) + "' ");
                int shopid = 0;
                if (dr_shop.Read())
                {
                    // A zero yx_shopclass gets the "shop not set up or not opened" message with a
                    // link to YX_ShopBasis.aspx?Action=1.
                    if (Convert.ToInt32(dr_shop["yx_shopclass"].ToString()) == 0)
                    {
                        DrabeTra_fc.Show_Msg("店铺未设置或没开通,暂时不能访问！如果尚未设置店铺信息，请设置", "vipuser/YX_ShopBasis.aspx?Action=1");
                    }
                    this.guafalg = Convert.ToInt32(dr_shop["YX_SHOPFlag"].ToString());
                    if (guafalg == 0)
                    {
                        DrabeTra_fc.Show_Msg("请等待管理员审核...");
                    }
                    this.shopdj = Convert.ToInt32(dr_shop["YX_Shopdj"].ToString());
                    shopid = Convert.ToInt32(dr_shop["yx_shopid"].ToString());
                    this.guastart = Convert.ToInt32(dr_shop["yx_GuaStart"].ToString());
                }
                else
                {
                    DrabeTra_fc.Show_Msg("请设置店铺信息！");
                }
                dr_shop.Close();
                string temp = "";
                StringBuilder Temp_strbul = new StringBuilder();
                DrabeTra.DrabeTra_CMS hopecms = new DrabeTra.DrabeTra_CMS();
                // The template passes run in this fixed order, with ReplaceHtmlTag applied twice.
                // The placeholder replacements below work on the text this chain produces.
                temp = hopecms.GetAllTag("showshop");
                temp = hopecms.GetUserTag(temp);
                temp = hopecms.ReplaceHtmlTag(temp);
                temp = hopecms.GetStaticTag(temp);
                temp = hopecms.ReplaceHtmlTag(temp);
                Temp_strbul.Append(temp);
                Temp_strbul.Replace("{$Hope_AD$}", Hope_AD());
                Temp_strbul.Replace("{$Hope_ShopId$}", shopid.ToString());
                Temp_strbul.Replace("{$Hope_Tname$}", SolsaLio_ExcUser.User_column("YX_Userinfo", UserName, "YX_Nickname", "YX_User").ToString());
                Temp_strbul.Replace("{$Hope_Notice$}", Hope_ShopInfo("YX_Notice"));
                Temp_strbul.Replace("{$Hope_ShopLogo$}", Hope_ShopInfo("YX_SHOPLogo"));
                // Uses the raw "uin" value re-encoded for URLs, not the decoded UserName.
                Temp_strbul.Replace("{$Hope_ShopUser$}", Server.UrlEncode(Request["uin"]));
                Temp_strbul.Replace("{$Hope_ShopProNum$}", Hope_ShopProNum());
                try
                {
                    // Hope_ShopInfo returns "" on failure, and Convert.ToDateTime("") throws. The
                    // catch then writes the message and leaves {$Hope_ShopDate$} unreplaced.
                    Temp_strbul.Replace("{$Hope_ShopDate$}", Convert.ToDateTime(Hope_ShopInfo("YX_CreateShopTime")).ToString("yyyy-MM-dd"));
                }
                catch (Exception er)
                {
                    Response.Write(er.Message);
                }
                if (guastart == 1)
                {
                    // The badge image path is built from the base address returned by
                    // db.System_Http().
                    Temp_strbul.Replace("{$Hope_ShopGua$}", "<a href='/Html/4216101902383.htm'><img alt=消费者保障计划 src='" + this.db.System_Http() + "images/prepay_card_003.gif' align=absMiddle></a>");
                }
                else
                {
                    Temp_strbul.Replace("{$Hope_ShopGua$}", "");
                }
                // Turns the numeric shop level into its YX_Store name, shown in orange.
                string shopdj = Exsql.YX_GetObj("select YX_Name from YX_Store where yx_id=" + this.shopdj + "").ToString();
                Temp_strbul.Replace("{$Hope_Shopdj$}", "<font color=#FA7400>" + shopdj + "</font>");
                Temp_strbul.Replace("{$Hope_Opinion$}", this.Opinion(UserName));

                Temp_strbul.Replace("{$Hope_ShopQQ$}", hopecms.dis_userQQ(UserName));
                Temp_strbul.Replace("{$Hope_ShopArea$}", Hope_ShopArea());

                Temp_strbul.Replace("{$Hope_ShopProClass$}", Hope_ShopProClass());
                Temp_strbul.Replace("{$Hope_ShopLink$}", Hope_ShopLink());
                Temp_strbul.Replace("{$Hope_ShopVote$}", Hope_ShopVote());
                Temp_strbul.Replace("{$Hope_ShopVoteContent$}", Hope_ShopVoteContent());
                // Hope_CollectionShopId runs its query once per placeholder. Element 0 is the shop
                // id and element 1 is the shop name.
                Temp_strbul.Replace("{$YX_Collection$}", Hope_CollectionShopId()[0]);
                Temp_strbul.Replace("{$YX_ShopName$}", Hope_CollectionShopId()[1]);
                Temp_strbul.Replace("{$Hope_ShopTj$}", Hope_ShopTj());
                Temp_strbul.Replace("{$Hope_ShopCssDirName$}", Hope_ShopCssDirName());
                Temp_strbul.Replace("{$Hope_Skin$}", hopecms.SitSkinName());
                Temp_strbul.Replace("{$Hope_ymclass$}", this.dislbclass());

                // Runs after every placeholder is filled, so tags the helpers emit, such as
                // {$Hope_SitUrl$}, are in the text this pass receives.
                temp = hopecms.GetStaticTag(Temp_strbul.ToString());
                Response.Write(temp);
                // The connection is closed here because rendering ends at this point.
                Exsql.Close();
            }
        }
        else
        {
            // Reached only when the "uin" parameter is absent.
            DrabeTra_fc.Show_Msg("操作错误", "Erro.aspx");

        }


    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a '...' SQL literal. For example,
    /// O'Neil becomes O''Neil. Null comes back as null.
    /// </summary>
    private static string SqlStr(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Returns the CSS directory name of the template chosen by the shop owner. It first maps the
    /// user name to YX_UserID, then reads YX_Cssname of the shop's YX_ShopTemplate.
    /// </summary>
    public string Hope_ShopCssDirName()
    {
        string UserName = DrabeTra_fc.newstr(Request["uin"].ToString());
        if (UserName == "")
        {
            DrabeTra_fc.Show_Msg("操作错误2", "Erro.aspx");
        }
        int yx_userid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + SqlStr(UserName) + "'"));
        string sql = "select YX_Cssname from YX_ShopTemplate where YX_id=(select YX_ShopTemplate from YX_Shop where YX_ShopUserID=" + yx_userid + ") ";
        // If the owner's template lookup throws, for example when no row matches, the catch falls
        // back to the template flagged yx_default=1.
        try
        {
            return Exsql.YX_GetObj(sql).ToString();
        }
        catch
        {
            sql = "select YX_Cssname from YX_ShopTemplate where yx_default=1";
            return Exsql.YX_GetObj(sql).ToString();
        }
    }

    /// <summary>
    /// Builds the text-ad line from four separate scalar reads of the owner's shop row, joined by
    /// single spaces. For example, title "A", tel "1", banner "B" and text "C" give "A 1 B C".
    /// </summary>
    private string Hope_ShopAd()
    {
        try
        {
            string UserName = DrabeTra_fc.newstr(Request["uin"].ToString());
            if (UserName == "")
            {
                DrabeTra_fc.Show_Msg("操作错误2", "Erro.aspx");
            }
            int yx_userid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + SqlStr(UserName) + "'"));
            string yx_ADtitle = Exsql.YX_GetObj("select YX_ADtitle from YX_Shop where YX_ShopUserId=" + yx_userid).ToString();
            string yx_ADTel = Exsql.YX_GetObj("select YX_ADTel from YX_Shop where YX_ShopUserId=" + yx_userid).ToString();
            string yx_banercontent = Exsql.YX_GetObj("select YX_banercontent from YX_Shop where YX_ShopUserId=" + yx_userid).ToString();
            string yx_ADText = Exsql.YX_GetObj("select YX_ADText from YX_Shop where YX_ShopUserId=" + yx_userid).ToString();
            string dis = yx_ADtitle + " " + yx_ADTel + " " + yx_banercontent + " " + yx_ADText;
            return dis;
        }
        catch (Exception er)
        {
            // An error is written straight into the response and the method returns "". The
            // finally block closes Exsql in both cases.
            Response.Write(er.Message);
        }
        finally
        {
            Exsql.Close();


        }
        return "";
    }
    /// <summary>
    /// Returns only YX_banercontent. In the text-ad layout this appears next to Hope_ShopAd, whose
    /// string also contains the banner content.
    /// </summary>
    private string Hope_ShopAd_B()
    {
        try
        {
            string UserName = DrabeTra_fc.newstr(Request["uin"].ToString());
            if (UserName == "")
            {
                DrabeTra_fc.Show_Msg("操作错误3", "Erro.aspx");
            }
            int yx_userid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + SqlStr(UserName) + "'"));
            string yx_ADText = Exsql.YX_GetObj("select YX_banercontent from YX_Shop where YX_ShopUserId=" + yx_userid).ToString();
            return yx_ADText;
        }
        catch (Exception er)
        {
            Response.Write(er.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";

    }


    /// <summary>
    ///显示店铺公告、店铺名等
    /// </summary>
    /// <param name="zdname"></param>
    /// <returns></returns>
    private string Hope_ShopInfo(string zdname)
    {
        try
        {
            string UserName = DrabeTra_fc.newstr(Request["uin"].ToString());
            if (UserName == "")
            {
                DrabeTra_fc.Show_Msg("操作错误4", "Erro.aspx");
            }
            int yx_userid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + SqlStr(UserName) + "'"));
            string str = Exsql.YX_GetObj("select " + zdname + " from YX_Shop where YX_ShopUserId=" + yx_userid).ToString();
            return str;
        }
        catch (Exception er)
        {
            Response.Write(er.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";

    }

    /// <summary>
    /// Counts the owner's rows in YX_Product and returns the count as text, or "" after a written
    /// error.
    /// </summary>
    private string Hope_ShopProNum()
    {
        try
        {
            string UserName = DrabeTra_fc.newstr(Request["uin"].ToString());
            if (UserName == "")
            {
                DrabeTra_fc.Show_Msg("操作错误5", "Erro.aspx");
            }
            int yx_userid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + SqlStr(UserName) + "'"));
            string str = Exsql.YX_GetObj("select count(*) from YX_Product where YX_UserId=" + yx_userid).ToString();
            return str;
        }
        catch (Exception er)
        {
            Response.Write(er.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";

    }


    /// <summary>
    /// YX_Area holds comma-separated area ids. The first id gives the main area name, and a second
    /// id other than "0" is appended after "--".
    /// </summary>
    private string Hope_ShopArea()
    {
        try
        {
            string UserName = DrabeTra_fc.newstr(Request["uin"].ToString());
            if (UserName == "")
            {
                DrabeTra_fc.Show_Msg("操作错误6", "Erro.aspx");
            }
            string str = Exsql.YX_GetObj("select YX_Area from YX_Userinfo where YX_User='" + SqlStr(UserName) + "'").ToString();
            // For example, "12,0" yields only the name of area 12, and "12,34" yields
            // "name12--name34". If ret_Arry returns fewer than two items, arry[1] throws and the
            // empty-string fallback is returned.
            string[] arry = DrabeTra.DrabeTra_fc.ret_Arry(str, ',');
            string diqu1 = Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(arry[0])).ToString();
            string diqu2 = "";
            if (arry[1] != "0")
            {
                diqu2 = "--" + Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(arry[1])).ToString();

            }
            return diqu1 + diqu2;

        }
        catch
        {
        }
        finally
        {
            Exsql.Close();
        }
        return "";

    }

    /// <summary>
    ///产品分类
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopProClass()
    {
        string UserName = DrabeTra_fc.newstr(Request["uin"].ToString());
        if (UserName == "")
        {
            DrabeTra_fc.Show_Msg("操作错误6", "Erro.aspx");
        }
        int yx_userid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + SqlStr(UserName) + "'"));
        StringBuilder str = new StringBuilder();
        // The procedure runs through a separate YX_sql instance. The finally block closes Exsql,
        // which the per-row count queries use.
        YX_sql myclass = new YX_sql();
        YX_sql.YX_ProceducreParameter[] YX_Parameter = new YX_sql.YX_ProceducreParameter[1];
        YX_Parameter[0].L_dbtPType = SqlDbType.Int;
        YX_Parameter[0].L_iPSize = 4;
        YX_Parameter[0].L_obPValue = yx_userid;
        YX_Parameter[0].L_pdDirection = ParameterDirection.Input;
        YX_Parameter[0].L_strPName = "@Uid";

        DataSet Myds = myclass.YX_PROCEDURE_DataSet("Pro_ShopProClass", YX_Parameter);
        DataTable dt = Myds.Tables[0];
        try
        {

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // Column 0 is the category id and column 1 is its name. The count query runs once
                // per row. The image path keeps the {$Hope_SitUrl$} and {$Hope_Skin$} tags for the
                // later template passes.
                str.Append("<tr height=20px bgcolor='#EBF8FC'><td><a href='?uin=" + Server.UrlEncode(UserName) + "&ClassId=" + dr[0].ToString() + "'>&nbsp;<img src={$Hope_SitUrl$}{$Hope_Skin$}images/shop_class.gif>&nbsp;" + dr[1].ToString() + "(" + Exsql.YX_Execint("select count(*) from YX_Product where YX_shopclassid=" + Convert.ToInt32(dr[0]) + " and YX_Userid=" + yx_userid).ToString() + ")</a></td></tr>\n");
            }
        }
        catch (Exception err)
        {
            // Rethrown with only the message text, so the caller sees a plain Exception.
            throw new Exception(err.Message);
        }
        finally
        {
            Exsql.Close();
        }
        // The table wrapper is added even when there are no rows, giving an empty table.
        str.Insert(0, "<table width='100%' cellSpacing=1 cellPadding=0>");
        str.Insert(str.Length, "</table>");
        return str.ToString();
    }

    /// <summary>
    /// Lists the shop links returned by Proc_ShopLink for the owner. Each link points to another
    /// shop by YX_SetUsername, with the HTML-encoded text of column 1.
    /// </summary>
    private string Hope_ShopLink()
    {
        string UserName = DrabeTra_fc.newstr(Request["uin"].ToString());
        if (UserName == "")
        {
            DrabeTra_fc.Show_Msg("操作错误6", "Erro.aspx");
        }
        int yx_userid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + SqlStr(UserName) + "'"));
        StringBuilder str = new StringBuilder();
        YX_sql myclass = new YX_sql();
        YX_sql.YX_ProceducreParameter[] YX_Parameter = new YX_sql.YX_ProceducreParameter[1];
        YX_Parameter[0].L_dbtPType = SqlDbType.Int;
        YX_Parameter[0].L_iPSize = 4;
        YX_Parameter[0].L_obPValue = yx_userid;
        YX_Parameter[0].L_pdDirection = ParameterDirection.Input;
        YX_Parameter[0].L_strPName = "@Uid";
        SqlDataReader dr1 = Exsql.YX_PROCEDURE_DataReader("Proc_ShopLink", YX_Parameter);
        try
        {
            while (dr1.Read())
            {
                str.Append("<tr height=20px bgcolor='#EBF8FC'><td><a href=showshop.aspx?uin=" + Server.UrlEncode(dr1["YX_SetUsername"].ToString()) + ">&nbsp;" + HttpUtility.HtmlEncode(dr1[1].ToString()) + "</a></td></tr>\n");
            }
        }
        catch { } finally
        {
            dr1.Close();
        }
        str.Insert(0, "<table width='100%' cellSpacing=1 cellPadding=0>");
        str.Insert(str.Length, "</table>");
        return str.ToString();
    }


    //掌柜推荐
    private string Hope_ShopTj()
    {
        string url = "";
        // The first product's yx_openstart decides the link style for every item. A value of 1
        // gives static shops/ShowProduct_{id}.html pages, and any other value gives
        // ShowProduct.aspx?YX_MID={id}.
        int ischangurl = Exsql.YX_Execint("select top 1 yx_openstart from YX_Product");
        string str = "<table width='50%'><tr>";
        StringBuilder str2 = new StringBuilder();
        int y = Exsql.YX_Execint("select yx_userid from yx_userinfo where yx_user='" + SqlStr(HttpContext.Current.Request["uin"]) + "'");
        string sql = "select  * from yx_product where yx_userid=" + Exsql.YX_Execint("select yx_userid from yx_userinfo where yx_user='" + SqlStr(HttpContext.Current.Request["uin"]) + "'") + " and YX_sptj=1";

        string ProType = "";
        YX_sql.YX_ProceducreParameter[] YX_Parameter = new YX_sql.YX_ProceducreParameter[1];
        YX_Parameter[0].L_dbtPType = SqlDbType.VarChar;
        YX_Parameter[0].L_iPSize = 500;
        YX_Parameter[0].L_obPValue = sql;
        YX_Parameter[0].L_pdDirection = ParameterDirection.Input;
        YX_Parameter[0].L_strPName = "@str";
        SqlDataReader dr = Exsql.YX_PROCEDURE_DataReader("ShowSql", YX_Parameter);
        try
        {
            int ik = 0;
            str2.Append("<TR>");
            while (dr.Read())
            {
                if (ischangurl == 1)
                {
                    url = "{$Hope_SitUrl$}shops/ShowProduct_" + dr["YX_ID"].ToString() + ".html";
                }
                else
                {
                    url = "{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "";
                }

                str2.Append("<TD valign=top> <TABLE cellSpacing=1 width=\"45%\" border=0>\n<TBODY><TR>\n<TD><a href='" + url + "'><IMG ");
                str2.Append(@" style=""BORDER-RIGHT: #c0c0c0 1px solid; BORDER-TOP: #c0c0c0 1px solid; BORDER-LEFT: #c0c0c0 1px solid; BORDER-BOTTOM: #c0c0c0 1px solid"" ");
                str2.Append(@" height=80 src=""" + dr["YX_Spic"].ToString() + @""" width=80 alt='" + dr["YX_ProductName"].ToString() + "' border=1></a></TD></TR>\n");
                // A yx_progmfs of 0 is labelled as a fixed price, and any other value as an
                // auction price.
                if (Convert.ToInt32(dr["yx_progmfs"]) == 0)
                    ProType = "一口价";
                else
                    ProType = "拍卖价";
                str2.Append("<TR height=25px align=center> <TD><FONT color=#ff7916><a href='" + url + "'>" + DrabeTra_fc.newstr(dr["YX_ProductName"].ToString(), 100) + "</a><br><SPAN id=html_tem_price>价格：" + dr["yx_proprice"] + "</span></FONT><br>" + (ProType) + "</TD></TR></TBODY></TABLE> </TD>");
                ik++;
                // Starts a new table row after every ninth item. For example, items 9 and 18 are
                // each followed by </TR><TR>.
                if ((ik % 9) == 0)
                    str2.Append("</TR><TR>");
            }
            str2.Append("</TR>");

        }
        catch { }
        finally { dr.Close(); Exsql.Close(); }

        // str opens the outer table and first row, str2 adds the product rows, and the closing
        // tags are appended last.
        str += str2.ToString();
        str += "</tr></table>";
        return str;
    }

    /// <summary>
    /// Builds the message form only for a visitor whose login cookie decrypts to a non-empty name.
    /// Without the cookie, the method returns the "log in to leave a message" text.
    /// </summary>
    private string Hope_ShopVote()
    {
        try
        {
            if (Request.Cookies[ProductCMS.GetCookieName()] != null)
            {
                if (ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()]["CH_username"]) != "")
                {
                    int zhgid = 0;
                    string ystr = "select YX_ShopID from YX_Shop where YX_shopuserid=(select YX_UserID from YX_Userinfo where YX_User='" + SqlStr(Request["uin"]) + "') ";

                    YX_sql.YX_ProceducreParameter[] YX_Parameter = new YX_sql.YX_ProceducreParameter[1];
                    YX_Parameter[0].L_dbtPType = SqlDbType.VarChar;
                    YX_Parameter[0].L_iPSize = 200;
                    YX_Parameter[0].L_obPValue = ystr;
                    YX_Parameter[0].L_pdDirection = ParameterDirection.Input;
                    YX_Parameter[0].L_strPName = "@str";
                    // Reads the shop id of the "uin" owner through ShowSql. When no shop row
                    // exists, Rows[0] throws and the catch returns the "this shop cannot take
                    // messages" text.
                    zhgid = Convert.ToInt32(Exsql.YX_PROCEDURE_DataSet("ShowSql", YX_Parameter).Tables[0].Rows[0][0]);


                    StringBuilder sbul = new StringBuilder();
                    // The form posts back to this page with Action=Save. Its fields leavemsgarea,
                    // verifycode, sellid and shopid are the names the Save branch reads.
                    sbul.Append("<FORM onsubmit='return checkleavemsg()' method='post' action='?uin=" + Server.UrlEncode(Request["uin"]) + "&Action=Save'>");
                    sbul.Append(@"<SPAN 
                id=html_tem_msgPage>
                <DIV><IMG height='11' src='{$Hope_SitUrl$}{$Hope_Skin$}images/logo_question.gif' width='16'>咨询或评论:(字数在2~250之间）</DIV>
                <DIV>
                  <textarea onKeyUp='CountWord(this,200) ' tabindex='1' name='leavemsgarea' rows='10' cols='50' id='leavemsgarea'></textarea>
                </DIV>
                <DIV>请输入右侧验证码:<INPUT tabIndex='2' id='verifycode' maxLength='4' size='16' name='verifycode' msg='附加码长度为4字节' min='4'><iframe height='40' id='ifrm' width='70' frameborder='0' scrolling='no' src='include/Image.aspx' ></iframe><span onclick='refreshImg()' style='cursor:hand'>刷 新</span><a name='nn1'></a></DIV>
                <DIV>
                  <INPUT tabIndex='3' type='submit' value='确 定' name='Submit'>
                  <INPUT tabIndex='4' type='reset' value=' 清 空 ' name='Submit'>");
                    // sellid is the owner's user id. The Save branch compares it with the
                    // visitor's cookie id to block self-messages.
                    sbul.Append("<input name='sellid' type='hidden' value='" + Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlStr(Request["uin"]) + "'") + "' />");
                    sbul.Append("<input name='shopid' type='hidden' value='" + zhgid + "' />");
                    sbul.Append("<input name='maiid' type='hidden' value='" + Request.Cookies[ProductCMS.GetCookieName()]["CH_userid"] + "' />");
                    sbul.Append(@"</DIV>
                    </FORM>");
                    return sbul.ToString();

                }
            }
        }
        catch
        {
            return "<p><p>---该店铺不能留言!---";
        }
        return "<p><p>---你还没有登录,留言请登陆!---";


    }

    /// <summary>
    /// Renders the owner's messages from the ShowVote procedure, with the seller's reply under each
    /// one, followed by a pager row.
    /// </summary>
    private string Hope_ShopVoteContent()
    {
        DrabeTra.DrabeTra_CMS hopecms = new DrabeTra.DrabeTra_CMS();
        StringBuilder str2 = new StringBuilder();
        int y = Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlStr(Request["uin"]) + "'");
        YX_sql.YX_ProceducreParameter[] YX_Parameter = new YX_sql.YX_ProceducreParameter[1];
        YX_Parameter[0].L_dbtPType = SqlDbType.Int;
        YX_Parameter[0].L_iPSize = 4;
        YX_Parameter[0].L_obPValue = y;
        YX_Parameter[0].L_pdDirection = ParameterDirection.Input;
        YX_Parameter[0].L_strPName = "@Uid";
        DataSet Myds = Exsql.YX_PROCEDURE_DataSet("ShowVote", YX_Parameter);
        DataTable dt = Myds.Tables[0];
        string UserMaiName = "";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow dr = dt.Rows[i];
            // The buyer name is looked up once per message from its YX_maiuser id.
            UserMaiName = Exsql.YX_GetObj("select YX_User from YX_Userinfo where YX_Userid=" + Convert.ToInt32(dr["YX_maiuser"])).ToString();
            // Messages at even positions (the 2nd, 4th and so on) use class shopvote2 and a
            // trailing colon after the name. The others use shopvote1. Reply rows always use
            // shopvote2.
            if ((i + 1) % 2 == 0)
            {
                str2.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>" + HttpUtility.HtmlEncode(UserMaiName) + ":</td><td>" + HttpUtility.HtmlEncode(dr["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_votetiem"].ToString() + "]</td></tr>");
                str2.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>店长回复：</td><td>" + HttpUtility.HtmlEncode(dr["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_voidhftime"].ToString() + "]</td></tr>");
            }
            else
            {
                str2.Append("<tr class='shopvote1' height='25'><td width='15%' align=center>" + HttpUtility.HtmlEncode(UserMaiName) + "</td><td>" + HttpUtility.HtmlEncode(dr["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_votetiem"].ToString() + "]</td></tr>");
                str2.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>店长回复：</td><td>" + HttpUtility.HtmlEncode(dr["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_voidhftime"].ToString() + "]</td></tr>");
            }
        }
        //形成分页
        int startpage = 0;
        // startnum from the query string selects the pager position and defaults to 0.
        if (HttpContext.Current.Request.QueryString["startnum"] != null)
            startpage = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());

        int shopuserid = Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlStr(Request["uin"]) + "'");

        // The pager total is the owner's whole YX_Vote count, passed to Pager1 with 6 as its third
        // argument.
        int Tnum = Exsql.YX_Execint("select count(*) from YX_Vote where YX_SellUser=" + shopuserid);
        str2.Append("<tr><td colspan=3>" + hopecms.Pager1(startpage, Tnum, 6) + "</td></tr>");
        str2.Insert(0, "<table width='100%' cellpadding='0' cellspacing='0'>");
        str2.Insert(str2.Length, "</table>");
        return str2.ToString();
    }
    /// <summary>
    /// 用于收藏
    /// </summary>
    /// <returns></returns>
    private string[] Hope_CollectionShopId()
    {
        string[] str = new string[2];
        int y = Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlStr(Request["uin"]) + "'");
        string sql = "select YX_ShopID,YX_ShopName from YX_Shop where YX_ShopUserID=" + y;
        SqlDataReader dr = Exsql.Re_dr(sql);
        try
        {
            if (dr.Read())
            {
                str[0] = dr[0].ToString();
                str[1] = dr[1].ToString();
            }
            return str;
        }
        catch
        {
        }
        finally
        {
            dr.Close();
        }
        return null;
    }



    /// <summary>
    ///显示广告
    /// </summary>
    public string Hope_AD()
    {
        StringBuilder str = new StringBuilder();
        int yx_ADdisplay = 0;
        int yx_ADtype = 0;
        yx_ADtype = Exsql.YX_Execint("select YX_ADType from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlStr(Request["uin"]) + "' )");
        yx_ADdisplay = Exsql.YX_Execint("select YX_ADdisplay from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlStr(Request["uin"]) + "' )");
        if (yx_ADdisplay == 1) //展示广告
        {
            switch (yx_ADtype)
            {
                case 0://文字

                    str.Append("<DIV class=full id=shopBanner><TABLE id=shopHeadBG height=120 cellSpacing=0 cellPadding=0 width='100%'");
                    str.Append("align=center border=0>");
                    str.Append("<TBODY>");
                    str.Append("<TR >");
                    str.Append("<TD id=shopHeadBG1 width=240 height=118>&nbsp;</TD>");
                    str.Append("<TD id=shopHeadBG2 width=240>&nbsp;</TD>");
                    str.Append("<TD id=shopHeadBG3 width=240>&nbsp;</TD>");
                    str.Append("<TD id=shopHeadBG4>&nbsp;</TD></TR></TBODY></TABLE>");
                    // The text layout combines the shop name, the Hope_ShopAd line and the
                    // Hope_ShopAd_B banner text. Both of those helpers close Exsql before
                    // returning.
                    str.Append("<DIV id=showHeadNote1>" + Hope_CollectionShopId()[1] + "</DIV>");
                    str.Append("<DIV id=showHeadNote2><SPAN ");
                    str.Append("id=showHeadNote4>" + this.Hope_ShopAd() + "</SPAN>&nbsp;&nbsp;&nbsp;<B ");
                    str.Append("id=showHeadNote3>" + this.Hope_ShopAd_B() + "</B></DIV></DIV>");
                    break;
                case 1://图片
                    string ImagesAD = Exsql.YX_GetObj("select YX_BanerContent from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlStr(Request["uin"]) + "' )").ToString();
                    str.Append(ImagesAD);
                    break;
                default:
                    break;

            }
        }
        return str.ToString();
    }

    /// <summary>
    ///分类显示
    /// </summary>
    public string dislbclass()
    {
        string str = "";
        string order = "";
        string tj = "";
        if (Request["order"] != null)
        {
            order = Request["order"].ToString();
        }
        if (Request["tj"] != null)
        {
            tj = Request["tj"].ToString();
        }
        if (order != "")
        {
            str = "<script>document.getElementById('Menu2').className='shopHere';</script>";
        }
        else
            if (tj != "")
            {
                str = "<script>document.getElementById('Menu3').className='shopHere';</script>";
            }
            else
            {
                str = "<script>document.getElementById('Menu1').className='shopHere';</script>";
            }
        return str;
    }

    // 记分牌开始

    public string Opinion(string uname)
    {
        float manzhs = Convert.ToSingle(js(1, "", 360, 30));
        float maizhs = Convert.ToSingle(js(2, "", 360, 30));
        if (manzhs != 0)
        {
            // js returns int, but the division is done in float because manzhs is a float. For
            // example, 30 good ratings out of 40 gives 30/40*100 = 75. A zero total skips the
            // division and shows 0%.
            manzhs = ((js(1, "好评", 360, 30)) / manzhs * 100);
        }

        if (maizhs != 0)
        {
            maizhs = ((js(2, "好评", 360, 30)) / maizhs * 100);
        }
        DrabeTra.DrabeTra_CMS h = new DrabeTra.DrabeTra_CMS();

        string strsql = "";
        // The credit rows are looked up by uname, while js finds the shop from Request["uin"].
        // Both values come from the same "uin" parameter.
        string sr = "select yx_userid,yx_credit,yx_bcredit from yx_userinfo where yx_user='" + SqlStr(uname) + "'";
        SqlDataReader dr = Exsql.Re_dr(sr);
        if (dr.Read())
        {
            userid = Convert.ToInt32(dr["yx_userid"]);
            // Every link goes to creditrate.aspx for the same user id. The credit numbers are
            // rendered by DrabeTra_CMS.credit.
            strsql = "卖家信用：<a href=\"creditrate.aspx?userid=" + dr["yx_userid"].ToString() + "\">" + h.credit(Convert.ToInt32(dr["yx_credit"])) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;卖家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + dr["yx_userid"].ToString() + "\">" + manzhs + "%</a></SPAN><br>买家信用：<a href=\"creditrate.aspx?userid=" + dr["yx_userid"].ToString() + "\">" + h.credit(Convert.ToInt32(dr["yx_bcredit"])) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;买家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + dr["yx_userid"].ToString() + "\">" + maizhs + "%</a></SPAN> ";
        }
        dr.Close();
        return strsql;
    }

    /// <summary>
    /// Counts yx_sell rows of one type for the shop owner found by "uin". An empty pjtype counts
    /// all ratings, otherwise only those of that type.
    /// </summary>
    public int js(int usertype, string pjtype, int days, int xcdays)
    {
        string sql = "select YX_SHOPUserID from YX_Shop where YX_SHOPuser='" + SqlStr(Request["uin"]) + "'";
        int suser_id = 0;
        SqlDataReader dr = Exsql.Re_dr(sql);
        if (dr.Read())
        {
            suser_id = Convert.ToInt32(dr["YX_SHOPUserID"]);
        }
        dr.Close();
        string str = "";
        int num = 0;
        // days 7 counts the last 7 days and days 360 counts every row with no date filter. Any
        // other value counts rows within days but excludes ids that match the same filter within
        // the last xcdays. SQL Server's getdate()-n subtracts n days.
        if (days == 7)
        {//指7天之内
            if (pjtype == "")
            {
                str = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + suser_id + "'";
            }
            else
            {
                str = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + suser_id + "'";
            }
        }
        else
            if (days == 360)
            {//指所有评价
                if (pjtype == "")
                {
                    str = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selluserid='" + suser_id + "'";
                }
                else
                {
                    str = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + suser_id + "'";
                }
            }
            else
            {//指90天内所需要的分数
                if (pjtype == "")
                {
                    // For example, days 90 and xcdays 30 count rows from the last 90 days minus
                    // those also returned by the 30-day subquery.
                    str = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + suser_id + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + suser_id + "')";
                }
                else
                {
                    str = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + suser_id + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + suser_id + "')";

                }
            }
        num = Exsql.YX_Execint(str);
        return num;
    }

    // 记分牌结束

}
