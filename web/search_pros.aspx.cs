/*
 * Renders the search page from the shopChildPage template and fills its title placeholders from
 * the keyword and type request values. The Exsql connection is opened before rendering and closed
 * after the response is written, which spans the category lookup that Classname makes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using DrabeTra;

public partial class shop_search : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Exsql.Open();
            string str = "";

            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS kscn = new DrabeTra_CMS();
            str = kscn.GetAllTag("shopChildPage");
            str = kscn.GetUserTag(str);
            str = kscn.ReplaceHtmlTag(str);
            str = kscn.GetStaticTag(str);
            // ReplaceHtmlTag runs a second time, after GetStaticTag.
            str = kscn.ReplaceHtmlTag(str);
            sb.Append(str);

            if (HttpContext.Current.Request["keyword"] != "" && HttpContext.Current.Request["keyword"] != null)
            {
                // A keyword such as cat becomes "cat-", HTML-encoded; without a keyword the
                // placeholder is blanked.
                sb.Replace("{$Hope_Context$}", HttpUtility.HtmlEncode(HttpContext.Current.Request["keyword"]) + "-");
            }
            else
            {
                sb.Replace("{$Hope_Context$}", "");
            }
            sb.Replace("{$Hope_Brand$}", Classname());
            sb.Replace("{$Hope_Type$}", "搜索页面-");
            sb.Replace("{$Hope_Skin$}", kscn.SitSkinName());
            Response.Write(sb.ToString());
            Exsql.Close();
        }
    }


    /// <summary>
    /// Returns the category name for the type value, or an empty string when type is missing or
    /// blank. type is parsed to an int first, so "12" queries yx_id=12 and a non-numeric value
    /// queries yx_id=0.
    /// </summary>
    public string Classname()
    {
        string classname = "";
        if (HttpContext.Current.Request["type"] != "" && HttpContext.Current.Request["type"] != null)
        {
            int typeid = 0;
            int.TryParse(HttpContext.Current.Request["type"], out typeid);
            classname = Exsql.YX_GetObj("select yx_classname from YX_ProductClass where yx_id="
                + typeid + "").ToString();
        }
        return classname;
    }

}
