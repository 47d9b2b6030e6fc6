/*
 * Header control for member pages. Page_Load ends the request with a login prompt when the login
 * cookie is absent. The user_id and _username properties read the member id and the decrypted name
 * from that cookie. showviptop builds the header from the site's top template, found through
 * YX_WebInfo.yx_top, with three stylesheet links appended before the CMS tag passes so their
 * placeholders are filled as well.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
using System.Text;
using RALTAFEN.ProductPages;


public partial class VipUser_Top_vip : System.Web.UI.UserControl
{
    /// <summary>
    /// These are returned as they stand when the cookie is missing, so user_id gives 0 and
    /// _username gives an empty string in that case.
    /// </summary>
    private int userid=0;
    private string name="";
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Request.Cookies[ProductCMS.GetCookieName()] == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "../Yx_VipLogin.aspx");
            Response.End();
        }
    }
    public int user_id
    {
        get {
            if (Request.Cookies[ProductCMS.GetCookieName()] != null)
            {
                // Convert.ToInt32 turns a null CH_userid into 0; a non-numeric value throws
                // FormatException.
                userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
            }
            
           return userid; }
    }
    public string _username
    {
        get
        {

            if (Request.Cookies[ProductCMS.GetCookieName()] != null)
            {
                // The name is kept encrypted in the cookie and is decrypted with
                // ProductCMS.Decrypt on every read.
                name = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]);
            }

        
            return name; }
    }
    public string showviptop()
    {
        YX_sql Exsql = new YX_sql();

        StringBuilder sb = new StringBuilder();
        DrabeTra.DrabeTra_CMS cms = new DrabeTra_CMS();
        string aa = "<LINK href={$Hope_SitUrl$}{$Hope_Skin$}style/main.css type=text/css rel=stylesheet><LINK href={$Hope_SitUrl$}{$Hope_Skin$}style/index.css type=text/css rel=stylesheet>";
        string aa2 = "<LINK href={$Hope_SitUrl$}{$Hope_Skin$}style/vip.css type=text/css rel=stylesheet>";

        string modstr = "";
        string strcomm = "select yx_modcmscode from YX_MODcms where yx_id=(select top 1 yx_top from YX_WebInfo)";
        SqlDataReader sd = Exsql.Re_dr(strcomm);
        if (sd.Read())
        {
            modstr = sd[0].ToString();
        }
        sd.Close();

        // The links go after the template text, so {$Hope_SitUrl$} in them is handled by the
        // passes below and {$Hope_Skin$} by the final replace.
        modstr = modstr + aa + aa2;
        
        modstr = cms.GetStaticTag(modstr);
        modstr = cms.GetUserTag(modstr);
        modstr = cms.ReplaceHtmlTag(modstr);
         

        sb.Append(modstr);
        sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
        return  sb.ToString();

    }
}
