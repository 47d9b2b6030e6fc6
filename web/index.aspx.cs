/*
 * Upgrades the site's database schema and data, and records which edition the site is on. Every
 * page load makes sure yx_webinfo has an yx_edition column, adding it or re-declaring it as
 * varchar(20). It then stamps a fixed edition value into that column. The button runs two SQL
 * script files from the DataBaseUpdate folder, table changes first and templates second, and
 * reports the outcome. On success it shows the edition read back from the table.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.IO;
using System.Text;
using System.Data.SqlClient;

public partial class index : System.Web.UI.Page
{
    /// <summary>
    /// Used only to build the return link in the success message.
    /// </summary>
    DrabeTra_CMS cms = new DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql YXDB = new YX_sql();
        string sqlstr = "select 1 from syscolumns where id=object_id('yx_webinfo') and name='yx_edition'";
        // Any result other than 1 is treated as the column being absent.
        int Isupdate = YXDB.YX_Execint(sqlstr);
        if (Isupdate != 1)
        {
            sqlstr = "Alter table yx_webinfo add yx_edition varchar (20) default 'YxMall_V2.4'";
            YXDB.Executesql(sqlstr);
        }
        else
        {
            sqlstr = "Alter table yx_webinfo alter column yx_edition varchar (20)";
            YXDB.Executesql(sqlstr);
        }
        // Page_Load runs before the click handler, including on postback, so the edition is
        // already stamped when the success message reads it back.
        sqlstr = "update yx_webinfo set yx_edition='YxMall_V2.4'";
        YXDB.Executesql(sqlstr);


    }
    /// <summary>
    /// 获取当前版本
    /// </summary>
    /// <returns></returns>
    public static string getsysedition()
    {
        //检测当前版本
        string sqlstrweb = "select top 1 yx_edition from yx_webinfo";
        // Stays empty if yx_webinfo has no rows.
        string edition = "";
        YX_sql YXDB = new YX_sql();
        SqlDataReader dr_web = YXDB.Re_dr(sqlstrweb);
        if (dr_web.Read())
        {
            edition = dr_web[0].ToString();
        }
        dr_web.Close();
        YXDB.Close();
        return edition;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The && short-circuits, so the template script never runs once the table script fails.
        if (updatetable() &&  UpdateTemplet() )
        {
            DrabeTra_fc.Show_Msg("恭喜，你的系统已成功升级到" + getsysedition() + "版本 ！", cms.Hope_SitUrl + "default.aspx");
        }
        else
        {
            DrabeTra_fc.Show_Msg("对不起，升级失败，请与技术客服联系！电话：000-55501234。");
        }

    }
    protected bool updatetable()
    {
        YX_sql YXSQL = new YX_sql();
        StringBuilder writeText = new StringBuilder();
        try
        {
            // Encoding.Default decodes with the server's ANSI code page, and MapPath resolves
            // relative to this page.
            using (StreamReader Sr = new StreamReader(Server.MapPath("DataBaseUpdate\\v2.3.txt"), Encoding.Default))
            {
                writeText.Append(Sr.ReadToEnd());
                Sr.Close();
            }
            using (SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["YXPath"]))
            {
                myConnection.Open();
                // string.Format replaces {0} in the script with the application path. Literal
                // braces in the script must be doubled, or the resulting FormatException is caught
                // and reported as failure.
                using (SqlCommand myCommand = new SqlCommand(string.Format(writeText.ToString(), GetAppPath(HttpContext.Current)), myConnection))
                {
                    myCommand.ExecuteNonQuery();
                    myConnection.Close();
                    return true;
                }
            }

        }
        catch (Exception ex)
        {
            // The "1." and "2." prefixes show which of the two scripts failed.
            System.Diagnostics.Trace.TraceError("1." + ex.ToString());
            Response.Write("1.");
            return false;
        }
    }
    private bool UpdateTemplet()
    {
        YX_sql YXSQL = new YX_sql();
        StringBuilder writeText = new StringBuilder();
        try
        {
            using (StreamReader Sr = new StreamReader(Server.MapPath("DataBaseUpdate\\templet.sql"), Encoding.Default))
            {
                writeText.Append(Sr.ReadToEnd());
                Sr.Close();
            }
            using (SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["YXPath"]))
            {
                myConnection.Open();
                // No Format call here, so braces in the template script pass through unchanged.
                using (SqlCommand myCommand = new SqlCommand(writeText.ToString(), myConnection))
                {
                    myCommand.ExecuteNonQuery();
                    myConnection.Close();
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError("2." + ex.ToString());
            Response.Write("2.");
            return false;
        }
    }
    public static string GetAppPath(HttpContext context)
    {
        // ApplicationPath is "/" at the site root and, for example, "/shop" in a virtual
        // directory, which becomes "/shop/". The result therefore always ends with a slash.
        string url = context.Request.ApplicationPath;
        if (url == "/")
            url = url;
        else
            url += "/";
        return url;
    }
}
