/*
 * Builds the left-hand member menu for the user whose id is in the site cookie. Page_Load asks
 * DrabeTra.YX_Save.shopkd and Shopdj whether the member has a shop and whether it is active. Only
 * then are the shop hyperlinks pointed at their pages, with the member's decrypted name as uin;
 * otherwise the mg panel is hidden and a notice is shown. It then sets the Li_sq notice from
 * shopkd1 and calls Showzhifu and Showxianxia, which show or hide payment list items from database
 * switches. Each database helper uses its own YX_sql and closes its reader and connection before
 * returning.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RALTAFEN.ProductPages;
using DrabeTra;
using System.Data.SqlClient;

public partial class VipUser_Left_vip : System.Web.UI.UserControl
{
    /// <summary>
    /// ASP.NET binds these fields to the controls with the same IDs. Showzhifu and Showxianxia
    /// toggle the LI items, and mg is hidden whenever the shop links are not filled.
    /// </summary>
    protected HyperLink HL_Consume;
    protected HyperLink HyperLink1;
    protected HyperLink Hl_sell;
    protected HyperLink HL_selling;
    protected HyperLink hl_depot;
    protected HyperLink hl_BatchInduction;
    protected HyperLink Hl_Wfk;
    protected HyperLink hl_ddfh;
    protected HyperLink Hl_ddqr;
    protected HyperLink HL_over;
    protected HyperLink Hl_close;
    protected HyperLink Hl_base;
    protected HyperLink HL_notice;
    protected HyperLink hl_but;
    protected HyperLink hl_Style;
    protected HyperLink HL_Link;
    protected HyperLink Hl_dy;
    protected HyperLink Hl_zhifu;
    protected HtmlGenericControl LI7;
    protected HyperLink Hl_caifu;
    protected HtmlGenericControl LI8;
    protected HyperLink Hl_wy;
    protected HtmlGenericControl LI9;
    protected HyperLink Hl_gf;
    protected HtmlGenericControl LI1;
    protected HyperLink Hl_hd;
    protected HtmlGenericControl LI11;
    protected HyperLink Hl_kd;
    protected HtmlGenericControl LI12;
    protected HyperLink Hl_bank;
    protected HyperLink Hl_ly;
    protected Panel mg;
    protected Literal Li_sq;
    protected Literal Li_dj;

    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.DrabeTra_CMS ch = new DrabeTra.DrabeTra_CMS();
        // Convert.ToInt32 turns a missing CH_userid value (null) into 0, so such a request is
        // looked up as user 0.
        int UserID = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()]["CH_userid"]);
        // Only a 0 from shopkd(UserID, 1) leads to the shop links; any other result takes the
        // branch that offers Vipuseryz.aspx.
        if (DrabeTra.YX_Save.shopkd(UserID, 1) == 0)
        {
            // Shopdj gives 1 only for a YX_Shop row with a nonzero YX_SHOPFlag; a zero flag or no
            // row gives 0 and the frozen-shop notice.
            if (Shopdj(UserID) == 1)
            {
                Li_dj.Visible = false;
                // Each link in this block except Hl_base carries the same uin: the CH_username
                // cookie value, decrypted by ProductCMS.Decrypt and passed through
                // Server.UrlPathEncode, which turns a space in the name into %20.
                HyperLink1.NavigateUrl = "../showshop.aspx?uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                HL_Consume.NavigateUrl = "YX_Consume.aspx?uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_sell.NavigateUrl = "YX_sell.aspx?uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                HL_selling.NavigateUrl = "selling_commodity.aspx?uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                hl_depot.NavigateUrl = "depot_commodity.aspx?iDepotType=1&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                // The five sold_commodity.aspx links differ only in their start value: 1, 2, 3, 5
                // and 6.
                Hl_Wfk.NavigateUrl = "sold_commodity.aspx?start=1&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                hl_ddfh.NavigateUrl = "sold_commodity.aspx?start=2&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_ddqr.NavigateUrl = "sold_commodity.aspx?start=3&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                HL_over.NavigateUrl = "sold_commodity.aspx?start=5&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_close.NavigateUrl = "sold_commodity.aspx?start=6&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_base.NavigateUrl = "YX_ShopBasis.aspx?Action=1";
                HL_notice.NavigateUrl = "YX_ShopBasis.aspx?Action=2&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                hl_but.NavigateUrl = "YX_ShopBasis.aspx?Action=3&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                hl_Style.NavigateUrl = "YX_ShopBasis.aspx?Action=4&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                HL_Link.NavigateUrl = "YX_ShopBasis.aspx?Action=5&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_dy.NavigateUrl = "YX_ShopBasis.aspx?Action=6&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_ly.NavigateUrl = "leavingmsg_seller.aspx?uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));

                // The six YX_alipay.aspx links differ only in fs, numbered 1 to 6.
                Hl_zhifu.NavigateUrl = "YX_alipay.aspx?fs=1&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_caifu.NavigateUrl = "YX_alipay.aspx?fs=2&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_wy.NavigateUrl = "YX_alipay.aspx?fs=3&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_gf.NavigateUrl = "YX_alipay.aspx?fs=4&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_hd.NavigateUrl = "YX_alipay.aspx?fs=5&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_kd.NavigateUrl = "YX_alipay.aspx?fs=6&uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                Hl_bank.NavigateUrl = "my_bankmng.aspx?uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
                hl_BatchInduction.NavigateUrl = "BatchInduction.aspx?uin=" + Server.UrlPathEncode(ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]));
            }
            else
            {
                // A frozen shop hides mg and shows, in Li_dj, a notice that the shop is frozen and
                // that the administrator must be contacted to reopen it.
                mg.Visible = false;
                Li_dj.Visible = true;
                Li_dj.Text = "<LI class=LiOpen id=LI1><A href='#'>店铺已冻结,要开通请联系管理员</a></LI>";
                
            }
        }
        else
        {
            // Without a shop, mg is hidden and HyperLink1 becomes the entry to Vipuseryz.aspx,
            // with text saying no shop has been opened yet.
            mg.Visible = false;
            HyperLink1.Text = "你还没有开通店铺";
            HyperLink1.NavigateUrl="Vipuseryz.aspx";
        }
        int kd;
        // shopkd1 chooses the Li_sq notice: 0 hides it, 1 shows that the verification details are
        // under review, and 2 links to Vipuseryz.aspx to apply for shop membership; any other
        // value leaves Li_sq as it stands.
        kd = DrabeTra.YX_Save.shopkd1(UserID, true);
        if (kd == 0)
        {
            Li_sq.Visible = false;

        }
        else if (kd == 1)
        {
            Li_sq.Text = "<LI class=LiOpen id=LI1><A href='#'>认证信息正在审核中</a></LI>";
        }
        else if (kd == 2)
        {
            Li_sq.Text = " <LI class=LiOpen id=LI1><A href='Vipuseryz.aspx'>申请店铺会员</A></LI>";

        }
        // Both switch helpers run on every load, whatever the shop state.
        Showzhifu();
        Showxianxia();
    }
    #region 显示是否支付开关
    /// <summary>
    /// Reads YX_HankOk from the YX_Onlinepayment rows with YX_ID 1, 2 and 11, which drive LI7, LI8
    /// and LI9 in that order. A value of 1 shows the item and any other value hides it; a missing
    /// row leaves the item's visibility as it was.
    /// </summary>
    private void Showzhifu()
    {
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        string str;
        string str1;
        string str2;
        Exc_sql.Open();
        str = "select * from YX_Onlinepayment where YX_ID=1";
        SqlDataReader sqlReader = Exc_sql.Re_dr(str);
        if (sqlReader.Read())
        {
            int Oknum = Convert.ToInt16(sqlReader["YX_HankOk"]);

            if (Oknum == 1)
            {
                LI7.Visible = true;
            }
            else
            {
                LI7.Visible = false;
            }
        }
        sqlReader.Close();
        Exc_sql.Close();
        // The connection is closed and opened again before each further query, so each lookup gets
        // its own open connection.
        Exc_sql.Open();
        str1 = "select * from YX_Onlinepayment where YX_ID=2";
        SqlDataReader sqlReader1 = Exc_sql.Re_dr(str1);
        if (sqlReader1.Read())
        {
            int Oknum = Convert.ToInt16(sqlReader1["YX_HankOk"]);

            if (Oknum == 1)
            {
                LI8.Visible = true;
            }
            else
            {
                LI8.Visible = false;
            }
        }
        sqlReader1.Close();
        Exc_sql.Close();
        Exc_sql.Open();
        str2 = "select * from YX_Onlinepayment where YX_ID=11";
        SqlDataReader sqlReader2 = Exc_sql.Re_dr(str2);
        if (sqlReader2.Read())
        {
            int Oknum = Convert.ToInt16(sqlReader2["YX_HankOk"]);
            if (Oknum == 1)
            {
                LI9.Visible = true;
            }
            else
            {
                LI9.Visible = false;
            }
        }
        sqlReader2.Close();
        Exc_sql.Close();

    }
    #endregion
    #region 显示线下支付开关
    /// <summary>
    /// Same pattern as Showzhifu, applied to YX_Zffs: the rows with YX_Type 0, 1 and 2 drive LI1,
    /// LI11 and LI12. Each item is shown when YX_State is 1, hidden otherwise, and left untouched
    /// when its row is absent.
    /// </summary>
    private void Showxianxia()
    {
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        string str;
        string str1;
        string str2;
        Exc_sql.Open();

        str = "select * from YX_Zffs where YX_Type=0";
        SqlDataReader sqlReader = Exc_sql.Re_dr(str);
        if (sqlReader.Read())
        {
            int Oknum = Convert.ToInt16(sqlReader["YX_State"]);

            if (Oknum == 1)
            {
                LI1.Visible = true;
            }
            else
            {
                LI1.Visible = false;
            }
        }
        sqlReader.Close();
        Exc_sql.Close();

        Exc_sql.Open();
        str1 = "select * from YX_Zffs where YX_Type=1";
        SqlDataReader sqlReader1 = Exc_sql.Re_dr(str1);
        if (sqlReader1.Read())
        {
            int Oknum = Convert.ToInt16(sqlReader1["YX_State"]);

            if (Oknum == 1)
            {
                LI11.Visible = true;
            }
            else
            {
                LI11.Visible = false;
            }
        }
        sqlReader1.Close();
        Exc_sql.Close();
        Exc_sql.Open();
        str2 = "select * from YX_Zffs where YX_Type=2";
        SqlDataReader sqlReader2 = Exc_sql.Re_dr(str2);
        if (sqlReader2.Read())
        {
            int Oknum = Convert.ToInt16(sqlReader2["YX_State"]);
            if (Oknum == 1)
            {
                LI12.Visible = true;
            }
            else
            {
                LI12.Visible = false;
            }
        }
        sqlReader2.Close();
        Exc_sql.Close();

    }
    #endregion
    /// <summary>
    /// Returns the shop state for Page_Load: 1 when the owner's YX_Shop row has a nonzero
    /// YX_SHOPFlag, 0 when the flag is 0, and the initial 0 when no row matches.
    /// </summary>
    private int Shopdj(int userid)
    {
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        string str;
        int shopflag = 0;
        Exc_sql.Open();
        str = "select YX_SHOPFlag,YX_SHOPName from YX_Shop where YX_SHOPUserID=" + userid;
        SqlDataReader sqlReader = Exc_sql.Re_dr(str);
        // Only the first returned row is read, so if one owner has several shops, that row alone
        // decides the result.
        if (sqlReader.Read())
        {
            if (Convert.ToInt16(sqlReader["YX_SHOPFlag"]) == 0)
            {

                shopflag = 0;
            }
            else
            {
                shopflag = 1;
            }
            

        }
        sqlReader.Close();
        Exc_sql.Close();
        return shopflag;
    }
}
