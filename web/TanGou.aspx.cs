/*
 * Renders a product page from a CMS template and, when the request carries Flag=Save, first stores
 * a submitted order row in the TanGou table. Page_Load does the optional insert, then calls Bind,
 * which fills the private product fields from YX_Product. The template is then run through the CMS
 * tag passes, and its placeholders are replaced with those fields. Bind must run before the
 * replacements, because they read the fields it sets.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Discuz.Entity;
using Discuz.Forum;
using Discuz.Common;
using Discuz.Config;
	
public partial class TanGou : System.Web.UI.Page
{
    /// <summary>
    /// Set by Bind from the first YX_Product row matching the id and read during placeholder
    /// replacement; they stay null when no row matches.
    /// </summary>
    private string Proname;
    private string ProBMa;
    private string ProPrice;
    private string ProContent;
    private string Spic;
    private string ProDw;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The save happens before rendering, so a submitted form stores its row and still gets the
        // product page back.
        if (Request["Flag"] == "Save")
        {
            string sql = "insert into TanGou (ProInfo,Plany_Num,Plany_Price,ComPany_Name,ComPany_Person,ComPany_Email,ComPany_Tel,ComPany_Post,ComPany_ddr,Content,Pro_ID)";
            sql += " values (@ProInfo,@Plany_Num,@Plany_Price,@ComPany_Name,@ComPany_Person,@ComPany_Email,@ComPany_Tel, @ComPany_Post,@ComPany_ddr,@Content,@Pro_ID)";
            // A missing or empty info field falls back to fixed text, so ProInfo is never null.
            if (Request["info"] == null || Request["info"] == string.Empty)
            {
                strinfo = "没有选择";
            }
            else
            {
                strinfo = Request["info"];
            }
            try
            {
                DrabeTra.YX_sql con = new DrabeTra.YX_sql();
                SqlCommand com = new SqlCommand(sql, con.con);

                com.Parameters.Add(new SqlParameter("@ProInfo", System.Data.SqlDbType.VarChar, 50));
                com.Parameters.Add(new SqlParameter("@Plany_Num", System.Data.SqlDbType.Int));
                com.Parameters.Add(new SqlParameter("@Plany_Price", System.Data.SqlDbType.VarChar, 50));
                com.Parameters.Add(new SqlParameter("@ComPany_Name", System.Data.SqlDbType.VarChar, 50));
                com.Parameters.Add(new SqlParameter("@ComPany_Person", System.Data.SqlDbType.VarChar, 50));
                com.Parameters.Add(new SqlParameter("@ComPany_Email", System.Data.SqlDbType.VarChar, 50));
                com.Parameters.Add(new SqlParameter("@ComPany_Tel", System.Data.SqlDbType.VarChar, 50));
                com.Parameters.Add(new SqlParameter("@ComPany_Post", System.Data.SqlDbType.VarChar, 50));
                com.Parameters.Add(new SqlParameter("@ComPany_ddr", System.Data.SqlDbType.VarChar, 50));
                com.Parameters.Add(new SqlParameter("@Content", System.Data.SqlDbType.VarChar, 500));
                com.Parameters.Add(new SqlParameter("@Pro_ID", System.Data.SqlDbType.Int));

                com.Parameters["@ProInfo"].Value = strinfo;
                // Convert.ToInt32 gives 0 for a missing buy_num but throws on non-numeric text,
                // which lands in the catch below.
                com.Parameters["@Plany_Num"].Value = Convert.ToInt32(Request["buy_num"]);
                com.Parameters["@Plany_Price"].Value = Request["holp_price"];
                com.Parameters["@ComPany_Name"].Value = Request["com_name"];
                com.Parameters["@ComPany_Person"].Value = Request["lianxiren"];
                com.Parameters["@ComPany_Email"].Value = Request["mail"];
                com.Parameters["@ComPany_Tel"].Value = Request["tel"];
                com.Parameters["@ComPany_Post"].Value = Request["zip"];
                com.Parameters["@ComPany_ddr"].Value = Request["address"];
                com.Parameters["@Content"].Value = Request["beizhu"];
                // ID is passed as the raw request string; conversion to the Int parameter happens
                // at execution, and a failure there is also caught below.
                com.Parameters["@Pro_ID"].Value = Request["ID"];
                con.Open();
                com.ExecuteNonQuery();
                con.Close();
                DrabeTra.DrabeTra_fc.Show_Msg("谢谢你订购");
            }
            catch (Exception ex)
            {
                // Any failure only writes the exception message, and the page still renders
                // afterwards.
                Response.Write(ex.Message);
            }
            
        }

        // A missing YX_MID converts to 0. Bind's return value is discarded because it is called
        // only to set the product fields.
        Bind(Convert.ToInt32(Request["YX_MID"]));

        DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
        string strContent = "";
        StringBuilder sbContent = new StringBuilder();
        // User, HTML and static tags are expanded before the product placeholders are replaced.
        strContent = cms.GetMob("TuanGou",cms.TemplateID());
        strContent = cms.GetUserTag(strContent);
        strContent = cms.ReplaceHtmlTag(strContent);
        strContent = cms.GetStaticTag(strContent);
        sbContent.Append(strContent);
        // Only the request ID and the product name are HTML-encoded; the other product values are
        // inserted as read from the database.
        sbContent.Replace("{$Hope_ProID$}", HttpUtility.HtmlEncode(Request["YX_MID"]));
        sbContent.Replace("{$Hope_ProName$}", HttpUtility.HtmlEncode(Proname));
        sbContent.Replace("{$Hope_ProSimg$}", Spic);
        sbContent.Replace("{$Hope_ProContent$}", ProContent);
        sbContent.Replace("{$Hope_ProBMa$}", ProBMa);
        sbContent.Replace("{$Hope_ProPrice$}", ProPrice);
        sbContent.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(sbContent.ToString());

        
    }

    /// <summary>
    /// Holds the ProInfo value between the fallback check and the parameter assignment.
    /// </summary>
    private string strinfo = "";
    /// <summary>
    /// Reads one product row by id and copies columns by position (0 code, 1 image, 2 name, 3
    /// content, 4 unit, 5 price) into the fields; it always returns an empty string because nothing
    /// is appended to strHtml.
    /// </summary>
    private string Bind(int id)
    {
        StringBuilder strHtml = new StringBuilder();
        string strSql = "select YX_BMa,YX_Spic,YX_ProductName,YX_ProCon,YX_ProDw,YX_ProPrice from YX_Product where YX_ID=" + id + "";
        DrabeTra.YX_sql SqlHelper = new DrabeTra.YX_sql();
        System.Data.SqlClient.SqlDataReader myDataReader = SqlHelper.Re_dr(strSql);
        if (myDataReader.Read())
        {
            Proname = myDataReader[2].ToString();
            ProBMa = myDataReader[0].ToString();
            Spic = myDataReader[1].ToString()!="" ? myDataReader[1].ToString() : "";
            ProContent = myDataReader[3].ToString();
            ProDw = myDataReader[4].ToString();
            ProPrice = myDataReader[5].ToString();
        }
        // The reader is closed whether or not a row was found.
        myDataReader.Close();

        return strHtml.ToString();
    }
}
