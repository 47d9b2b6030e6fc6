/*
 * Builds the member-area footer HTML. It reads the footer template whose id is stored in the site
 * info row, runs it through the CMS tag passes and swaps in the site skin name. Page_Load does no
 * work, so the output comes only from showvipfoot.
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

public partial class VipUser_Foot_vip : System.Web.UI.UserControl
{
    public string showvipfoot()
    {
        YX_sql Exsql = new YX_sql();

        StringBuilder sb = new StringBuilder();
        DrabeTra.DrabeTra_CMS cms = new DrabeTra_CMS();
        string modstr = "";
        // The subquery takes one yx_foot value from YX_WebInfo and selects the YX_MODcms row with
        // that id; column 1 (yx_modcmscode) is the text fed to the tag passes.
        string strcomm = "select yx_modcmsname,yx_modcmscode from YX_MODcms where yx_id=(select top 1 yx_foot from YX_WebInfo)";
        SqlDataReader sd = Exsql.Re_dr(strcomm);
        // With no matching row, modstr stays empty and the tag passes run on an empty string.
        if (sd.Read())
        {
            modstr = sd[1].ToString();
        }
        sd.Close();
        modstr = cms.GetStaticTag(modstr);
        modstr = cms.GetUserTag(modstr);
        modstr = cms.ReplaceHtmlTag(modstr);         

        sb.Append(modstr);
        sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
        return  sb.ToString();

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
        }
    }
}
