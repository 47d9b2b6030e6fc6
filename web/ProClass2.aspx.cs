/*
 * Renders the second-level product class page from the "ProClass2" CMS template and writes it out.
 * It expands article tags first, then the general CMS user, HTML and static tags. YX_ParentPath
 * collects the descendant class IDs of a product class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using DrabeTra;

using RALTAFEN.Pages;

public partial class ProClass2 : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    /// <summary>
    /// Read from the query string when the page object is built; it is null when the parameter is
    /// absent.
    /// </summary>
    public string ClassID = System.Web.HttpContext.Current.Request.QueryString["ClassID"]; //大类标识ID
    protected void Page_Load(object sender, EventArgs e)
    {
        string temp;
        StringBuilder builder = new StringBuilder();
        DrabeTra_CMS CMSClass = new DrabeTra_CMS();
        ArticleCMS CMS = new ArticleCMS();

        // Article tag expansion runs before the general CMS passes, so any tags it produces are
        // still expanded by them.
        temp = CMSClass.GetAllTag("ProClass2");
        temp = CMS.GetUserTag(temp);
        temp = CMS.ReplaceHtmlTag(temp);
        temp = CMSClass.GetUserTag(temp);
        temp = CMSClass.ReplaceHtmlTag(temp);
        temp = CMSClass.GetStaticTag(temp);

        builder.Append(temp);
        builder.Replace("{$Hope_Skin$}", CMSClass.SitSkinName());
        Response.Write(builder.ToString());
    }
    #region 返回本身及其下的父节点ID
    /// <summary>
    /// Builds the class's own path as its parent path plus its ID, then returns the comma-joined
    /// IDs of every class whose path plus a comma starts with that path plus a comma. Example:
    /// class 7 with path "0,3" gives "0,3,7", which matches classes with paths "0,3,7" or
    /// "0,3,7,12" but not class 7 itself. A class with a zero child count, or an ID with no row,
    /// returns its own ID.
    /// </summary>
    public string YX_ParentPath(int YX_ID)
    {
        string tui = "";
        string tui2 = "";
        int chid = 0;
        Exsql.Open();
        try
        {
            SqlDataReader dr2 = Exsql.Re_dr("select YX_ParentPath,YX_Child from YX_ProductClass where YX_ID=" + YX_ID + "");
            if (dr2.Read())
            {
                tui = dr2["YX_ParentPath"].ToString() + "," + YX_ID.ToString();
                chid = Convert.ToInt16(dr2["YX_Child"]);
            }
            dr2.Close();
            if (chid != 0)//有孩子
            {
                SqlDataReader dr1 = Exsql.Re_dr("select YX_ID from YX_ProductClass where YX_ParentPath+',' like '" + tui + ",%'");
                while (dr1.Read())
                {
                    tui2 = tui2 + dr1["YX_ID"].ToString() + ",";
                }
                if (tui2 != "")
                {
                    int leg = tui2.Length - 1;
                    tui2 = tui2.Substring(0, leg);
                }
                dr1.Close();
                Exsql.Close();
            }
            else//没有孩子
            {
                tui2 = YX_ID.ToString();
            }
        }
        finally
        {
            Exsql.Close();
        }
        return tui2;
    }
    #endregion
}
