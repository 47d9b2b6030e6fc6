/*
 * Renders a product-class page from the ProClass template and lists the class IDs beneath a given
 * class. Page_Load runs the template through four YX_CMS tag steps in a fixed order, fills the
 * skin placeholder and writes the result straight to the response. YX_ParentPath reads a class's
 * stored path and child count, then collects the IDs whose paths extend it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;
using System.Text;
using Discuz.Forum;
using Discuz.Common;
using Discuz.Config;

public partial class ProClass : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    public string ClassID = System.Web.HttpContext.Current.Request.QueryString["ClassID"];
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_fc.Check_num(Request["ClassId"]);
        string strHTML = "";
        StringBuilder sb = new StringBuilder();
        DrabeTra_CMS YX_CMS = new DrabeTra_CMS();
        strHTML = YX_CMS.GetAllTag("ProClass");
        strHTML = YX_CMS.GetUserTag(strHTML);
        strHTML = YX_CMS.ReplaceHtmlTag(strHTML);
        strHTML = YX_CMS.GetStaticTag(strHTML);
        sb.Append(strHTML);
        sb.Replace("{$Hope_Skin$}", YX_CMS.SitSkinName());
        Response.Write(sb.ToString());
    }

    //取出所有子栏目
    public string YX_ParentPath(int YX_ID)
    {
        string ParentPath = "";
        string ParentPath2 = "";
        int yx_child = 0;
        Exsql.Open();
        try
        {
            System.Data.SqlClient.SqlDataReader Reader = Exsql.Re_dr("select YX_ParentPath,YX_Child from YX_ProductClass where YX_ID=" + YX_ID + "");
            if (Reader.Read())
            {
                // Appending the class's own ID gives the prefix that its descendants' paths start
                // with; for example, stored path '0,1' for class 5 gives '0,1,5'.
                ParentPath = Reader["YX_ParentPath"].ToString() + "," + YX_ID;
                yx_child = Convert.ToInt16(Reader["YX_Child"]);
            }
            Reader.Close();
            if (yx_child != 0)
            {
                // Adding ',' to both sides makes the prefix match only whole segments, so a path
                // '0,1,55' does not match '0,1,5,%'; the class's own row does not match either.
                System.Data.SqlClient.SqlDataReader Reader2 = Exsql.Re_dr("select YX_ID from YX_ProductClass where YX_ParentPath+',' like '" + ParentPath + ",%'");
                while (Reader2.Read())
                {
                    ParentPath2 = ParentPath2 + Reader2["YX_ID"] + ",";
                }
                if (ParentPath2 != "")
                {
                    // Drops the trailing comma left by the loop.
                    int NuLeng = ParentPath2.Length - 1;
                    ParentPath2 = ParentPath2.Substring(0, NuLeng);
                }
                Reader2.Close();
                Exsql.Close();
            }
            else
            {
                // A class with no children, or an ID with no row, returns just its own ID.
                ParentPath2 = YX_ID.ToString();
            }
        }
        finally
        {
            Exsql.Close();
        }
        return ParentPath2;
    }
}
