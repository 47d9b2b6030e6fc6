/*
 * Shows and accepts reviews for one product, identified by the YX_MID query value. On a first
 * request with flag=Add it inserts a review from request fields and writes a script that reloads
 * the page without the flag. It then renders the Pinglun template, filling in the review list from
 * BindPingLun, the product id, and the product name from the query string. Each data method opens
 * and closes the shared YX_sql connection itself, and catches open and query errors by writing
 * their message into the response. Without YX_MID the visitor is sent to Productlist_1.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
using System.Text;
using Discuz.Entity;
using Discuz.Config;

public partial class Pinglun : System.Web.UI.Page
{
    /// <summary>
    /// Read from the current request while the page object is constructed; later code uses this
    /// copy and the query value interchangeably.
    /// </summary>
    public string id = HttpContext.Current.Request.QueryString["YX_MID"];
    /// <summary>
    /// Filled by BindProName with the product's name from YX_Product.
    /// </summary>
    public string proname = "";
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The insert runs before rendering, so the new review already appears in the list of
            // this same response.
            if (Request.QueryString["flag"] == "Add")
            {
                InsertPingLun(id);            
            }

            // The flag value is echoed, HTML-encoded, ahead of the page output.
            Response.Write(HttpUtility.HtmlEncode(Request.QueryString["flag"]));
        }
        if (Request.QueryString["YX_MID"] != null)
        {
            DrabeTra_fc.Check_num(Request.QueryString["YX_MID"]);
            BindPingLun(Request.QueryString["YX_MID"].ToString());
            BindProName(Request.QueryString["YX_MID"].ToString());


            string str = "";
            DrabeTra_CMS cmscn = new DrabeTra_CMS();
            StringBuilder sb = new StringBuilder();
            str = cmscn.GetAllTag("Pinglun");
            str = cmscn.GetUserTag(str);
            str = cmscn.ReplaceHtmlTag(str);
            str = cmscn.GetStaticTag(str);

            // The displayed name comes from the encoded YX_ProName query value, not from proname.
            str = str.Replace("{$Hope_Show_ProName$}",HttpUtility.HtmlEncode(HttpContext.Current.Request.QueryString["YX_ProName"]));
            // These placeholders are replaced after the four template passes, so the values
            // inserted here are not processed by those passes.
            str = str.Replace("{$Hope_ProPingLun$}",BindPingLun(id));
            str = str.Replace("{$Hope_Show_ProID$}", HttpUtility.HtmlEncode(id));
            sb.Append(str);

            sb.Replace("{$Hope_Skin$}", cmscn.SitSkinName());
            Response.Write(sb.ToString());
            return;
        }
        else
        {
            // Without a product id there is no review page to show, so the visitor goes to the
            // product list.
            Response.Redirect("Productlist_1.aspx");
        }


    }

    protected void Button1_Click(object sender, EventArgs e)
    {
    
    }

    private void BindProName(string id)
    {

        // A connection failure is reported in the response, and execution continues.
        try
        {
            Exsql.Open();
        }
        catch (Exception ed)
        {

            Response.Write("数据库连接时出错!" + ed.Message);

        }
        string selcommtext = "select YX_ProductName from YX_Product where YX_ID=@YX_ID";
        SqlCommand pexsql = new SqlCommand(selcommtext, Exsql.con);
        pexsql.Parameters.AddWithValue("@YX_ID", id);
        SqlDataReader prdr = null;
        try
        {

            prdr = pexsql.ExecuteReader();

        }
        catch (Exception rd)
        {

            Response.Write("查询产品时出错!" + rd.Message);

        }
        // Only the first column of the first row is kept; with no row, proname keeps its previous
        // value.
        if (prdr.Read())
        {
            proname = prdr[0].ToString();
        }
        if (prdr != null)
        {
            prdr.Close();
        }

        Exsql.Close();
    }

    /// <summary>
    /// Builds the review list as one two-row table per Yx_PingLun row, numbered from 1. Time,
    /// content, email and score are HTML-encoded, and the shop reply goes in the second row. On a
    /// query error it writes the message and returns whatever was built so far.
    /// </summary>
    private string BindPingLun(string id)

    {

        string pinglun = "";

        try
        {

            Exsql.Open();
        }

        catch (Exception ed)
        {
            Response.Write("数据库连接时出错！" + ed.Message);

        }
        string pinglunsql = "SELECT * FROM Yx_PingLun WHERE YX_MID=@YX_MID";
        SqlDataReader pdr = null;
        SqlCommand sqlcommand = new SqlCommand(pinglunsql, Exsql.con);
        sqlcommand.Parameters.AddWithValue("@YX_MID", id);
        try
        {
            pdr = sqlcommand.ExecuteReader();
            int i = 1;
            while (pdr.Read())
            {
                pinglun += "<table border=0 width=100% cellpadding=0 cellspacing=0 ><tr><td width=80 align=right height=25 style='word-break:break-all'><font color=#6699cc>"
                    + i + ".网友评论：</font></td><td align=left style='word-break:break-all'>" + HttpUtility.HtmlEncode(pdr["Yx_Time"].ToString()) + "&nbsp;&nbsp;&nbsp;"
                    + HttpUtility.HtmlEncode(pdr["Yx_Content"].ToString()) + "&nbsp;&nbsp;&nbsp;&nbsp;Email：" + HttpUtility.HtmlEncode(pdr["Yx_Email"].ToString()) + "&nbsp;&nbsp;&nbsp;&nbsp;评分："
                    + HttpUtility.HtmlEncode(pdr["Yx_Number"].ToString()) + "分</td></tr><tr><td align=right bgcolor=WhiteSmoke height=25><font color=#6699cc>店主回复："
                    + "</font></td><td style='word-break:break-all' align=left bgcolor=WhiteSmoke>" + "<font color=#999999>" + pdr["Yx_Reply"].ToString() + "</font>"
                    + "</td></tr></table>";
                i = i + 1;
            }
            // i starts at 1 and grows by one per row, so 1 here means no rows. With three rows, i
            // ends at 4 and the rows are labelled 1 to 3.
            if (i == 1)
            { pinglun = "<font color=#6699cc>暂无任何评论！</font>"; }

        }
        catch (Exception ex)
        {

            Response.Write("查询商品评论时出错！" + ex.Message);

        }

        if (pdr != null)
        { pdr.Close(); }
        Exsql.Close();
        return pinglun;

    }

    /// <summary>
    /// Inserts one review. Values come from Request[], which looks in the query string, form,
    /// cookies and server variables, so both posted fields and query values are found.
    /// </summary>
    private void InsertPingLun(string id)
    {

        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！" + ex.Message);
        }
        string insertpingluntext = "INSERT INTO Yx_PingLun(Yx_UserName,Yx_Email,Yx_Number,Yx_Content,YX_MID,Yx_ProName) VALUES(@Yx_UserName,@Yx_Email,@Yx_Number,@Yx_Content,@YX_MID,@Yx_ProName)";
        SqlCommand pinglunsql = new SqlCommand(insertpingluntext, Exsql.con);
        pinglunsql.Parameters.Add(new SqlParameter("@Yx_UserName", SqlDbType.VarChar, 50)); //添加参数
        pinglunsql.Parameters.Add(new SqlParameter("@Yx_Email", SqlDbType.VarChar, 50)); //添加参数
        pinglunsql.Parameters.Add(new SqlParameter("@Yx_Number", SqlDbType.VarChar, 10)); //添加参数
        pinglunsql.Parameters.Add(new SqlParameter("@Yx_Content", SqlDbType.VarChar, 500)); //添加参数
        pinglunsql.Parameters.Add(new SqlParameter("@YX_MID", SqlDbType.VarChar, 10)); //添加参数
        pinglunsql.Parameters.Add(new SqlParameter("@Yx_ProName", SqlDbType.VarChar, 50)); //添加参数
        //添加参数的值
        pinglunsql.Parameters[0].Value = Request["pname"];
        pinglunsql.Parameters[1].Value = Request["pemail"];
        pinglunsql.Parameters[2].Value = Request["pnumber"];
        pinglunsql.Parameters[3].Value = Request["pcontent"];
        pinglunsql.Parameters[4].Value = Request["YX_MID"];
        pinglunsql.Parameters[5].Value = Request["YX_ProName"];

        try

        {
            pinglunsql.ExecuteNonQuery();
            // The id is URL-encoded and then JavaScript-string-encoded because it sits in a quoted
            // URL inside a script. Navigating to that URL without flag=Add stops a reload from
            // inserting again.
            Response.Write("<script>alert('商品评论发表成功！谢谢你发表的评论！');location.href='Pinglun.aspx?YX_MID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["YX_MID"].ToString())) + "';</script>");

        }
        catch (Exception ex)
        { Response.Write("添加商品评论是出错！" + ex.Message); }

    }

    /// <summary>
    /// Returns an empty string for null or empty input. Otherwise it trims, truncates to maxlength,
    /// and drops spaces, double quotes, angle brackets and single quotes, keeping every other
    /// character. For example, ` a "b" &lt;c&gt; 'd' ` becomes abcd.
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();
        if (inputstring != null && inputstring != string.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
            { inputstring = inputstring.Substring(0, maxlength); }
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");
                        break;
                    case '"':
                        retVal.Append("");
                        break;
                    case '>':
                        retVal.Append("");
                        break;
                    case '<':
                        retVal.Append("");
                        break;
                    case '!':
                    case '=':
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }

            }
            retVal.Replace("'", "");
        }
        return retVal.ToString();
    }



}
