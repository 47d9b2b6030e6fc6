/*
 * Renders the product list page from the Productlist_1 CMS template. It sets the template's class
 * ID from the ClassID request value and builds a title prefix from the keyword, the distype value
 * or the class name. YX_ParentPath separately returns a comma-separated list of a class's
 * descendant IDs, or the class's own ID when it has no children.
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
/// <summary>
/// Productlist
/// </summary>
public partial class Productlist : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    public string ClassID = HttpContext.Current.Request.QueryString["ClassID"];
    protected void Page_Load(object sender, EventArgs e)
    {
        string html="";
        string title="";
        StringBuilder builder = new StringBuilder();
        DrabeTra_CMS CHP = new DrabeTra_CMS();
        global::RALTAFEN.Pages.ArticleCMS Art = new global::RALTAFEN.Pages.ArticleCMS();
        // The title prefix is overwritten in order: keyword first, then distype 6, then the class
        // name if that class exists, so the last one that applies wins.
        if ((Request["keyword"] != null) && (Request["keyword"] != ""))
        {
            title = HttpUtility.HtmlEncode(Request["keyword"])+"-";
        }
        if ((Request["ClassID"] == null) || (Request["ClassID"] == ""))
        {
            CHP._ClassID = 0;
        }
        else
        {
            // ClassID must parse as an Int16; Convert.ToInt16 throws on non-numeric or
            // out-of-range text.
            CHP._ClassID = Convert.ToInt16(Request["ClassID"]);
            
        }
        if (Request["distype"] == "6")
        {
            title= "二手闲置-";
        }
        // With no ClassID this looks up class 0; if no row exists, the earlier title stays.
        string sql = "select yx_classname from yx_productclass where yx_id=" + CHP._ClassID.ToString();
        SqlDataReader dr = Exsql.Re_dr(sql);
        if (dr.Read())
        {
            title = dr[0].ToString() + "-";
        }
        dr.Close();
        html = CHP.GetAllTag("Productlist_1");//调用静态数据
        html = Art.GetUserTag(html);
        html = Art.ReplaceHtmlTag(html);
        html = CHP.GetUserTag(html);//调用动态数据
        html = CHP.ReplaceHtmlTag(html);
        html = CHP.GetStaticTag(html);
        builder.Append(html);
        builder.Replace("{$Hope_Context$}", "");
        builder.Replace("{$Hope_Brand$}", "");
        builder.Replace("{$Hope_Type$}", title+"商品列表-");
        builder.Replace("{$Hope_Skin$}", CHP.SitSkinName());
        Response.Write(builder.ToString());
    }
    /// <summary>
    /// 获取上级类别编码
    /// </summary>
    /// <param name="YX_ID"></param>
    /// <returns></returns>
    public string YX_ParentPath(int YX_ID)
    {
        string classparentpath = "";
        string classchild = "";
        int parentchild = 0;
        Exsql.Open();
        try
        {
            // Reads the class's ancestor path and child flag, and appends the class's own ID to
            // the path; for example, ParentPath '0' for class 5 gives '0,5'. If no row matches,
            // parentchild stays 0 and the method returns the ID unchanged.
            SqlDataReader dr = Exsql.Re_dr("select YX_ParentPath,YX_Child from YX_ProductClass where YX_ID=" + YX_ID);
            if (dr.Read())
            {
                classparentpath = dr["YX_ParentPath"].ToString() + "," + YX_ID.ToString();
                parentchild = Convert.ToInt16(dr["YX_Child"]);
            }
            dr.Close();
            if (parentchild != 0)
            {
                // Adding a comma to each stored path and matching 'path,%' selects descendants at
                // every depth without false hits. With '0,5', a child path '0,5' and a grandchild
                // path '0,5,9' match, but children of class 50 ('0,50,') and class 5 itself ('0,')
                // do not.
                SqlDataReader dr2 = Exsql.Re_dr("select YX_ID from YX_ProductClass where YX_ParentPath+',' like '" + classparentpath + ",%'");
                while (dr2.Read())
                {
                    classchild = classchild + dr2["YX_ID"].ToString() + ",";
                }
                // Drops the trailing comma, so '7,8,' becomes '7,8'; if no descendant matched, the
                // result stays empty.
                if (classchild!="")
                {
                    int len = classchild.Length-1;
                    classchild = classchild.Substring(0,len);
                }
                dr2.Close();
                Exsql.Close();
            }
            else
            {
                // A class with no children yields just its own ID.
                classchild = YX_ID.ToString();
            }
        }
        finally
        {
            Exsql.Close();
        }
        return classchild;
    }
}
