/*
 * Renders the logged-in member's order list into the Yx_VipOder template; without
 * Session["username"] nothing is written. OderBind loads that user's orders with YX_Ok=1, newest
 * first, into a DataSet. It emits one table row per order with id, date, a status label from IsR,
 * total and a view link to Yx_OderSearch.aspx. IsPay separately builds an online-pay link from a
 * shipping code and the YX_Onlinepayment switch.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;

public partial class VipUser_Yx_VipOder : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The whole page is guarded, so a request without a username gets an empty body.
        if (Session["username"] != null)
        {
            string str = "";
            System.Text.StringBuilder str_temp2 = new System.Text.StringBuilder();  //创建一个StringBuilder对象
            DrabeTra_CMS mylab = new DrabeTra_CMS();
            str = mylab.GetAllTag("Yx_VipOder");
            str = mylab.GetUserTag(str);
            str = mylab.ReplaceHtmlTag(str);   //将固定标签替换
            str = mylab.GetStaticTag(str);
            str = mylab.GetStaticTag(str);
            str_temp2.Append(str);
            // OderBind returns bare <tr> rows with no <table> wrapper.
            str_temp2.Replace("{$Hope_UserOrder$}", OderBind(Session["username"].ToString()));
            str_temp2.Replace("{$Hope_Skin$}", mylab.SitSkinName());
            Response.Write(str_temp2.ToString());
        }
    }
    protected string OderBind(string userName)
    {
        string ss = "";
        //然后绑定标签,使之变为 真实数据
        try
        {
            Exsql.Open();
        }
        catch (System.Exception ee)
        {
            Response.Write("数据库连接失败!" + ee.Message);
        }

        string strSQl = "SELECT * FROM YX_OrderForm WHERE YX_OrderUser=@YX_OrderUser and YX_Ok=1 ORDER BY YX_OrderDate DESC";
        try
        {
            // Fill leaves the connection in the state it found it, so the connection opened above
            // stays open until the finally block closes it.
            SqlDataAdapter mydroa = new SqlDataAdapter(strSQl, Exsql.con);
            mydroa.SelectCommand.Parameters.AddWithValue("@YX_OrderUser", userName);
            DataSet mydataset = new DataSet();
            mydroa.Fill(mydataset, "TempHtml");
            DataTable mydatatable = mydataset.Tables["TempHtml"];
            for (int i = 0; i < mydatatable.Rows.Count; i++)
            {
                DataRow mydatarow = mydatatable.Rows[i];
                // The status cell passes YX_OrderStart through IsR: 1 shows the red processed
                // label, 0 or 2 the unprocessed one. If a conversion throws, the rows built so far
                // are kept and the error text is written.
                ss = ss + "<tr height=\"25px\"> <td align='Center'>" + mydatarow["YX_OrderFormID"].ToString() + "</td> "
                         + "<td align='center'>" + mydatarow["YX_OrderDate"].ToString() + "</td>"
                         + "<td align='center'>" + IsR(Convert.ToInt32(mydatarow["YX_OrderStart"])) + "</td>  "
                         + "<td align='center'>" + mydatarow["YX_SumPrice"].ToString() + "</td>"
                         + "<td align='center'><a href='Yx_OderSearch.aspx?type=1&id=" + mydatarow["YX_OrderFormID"].ToString() + "'>查看</a>&nbsp;";

                // Closes the action cell that the view link opened, then ends the row.
                ss = ss + ""
                         + "</td> </tr>";
            }
        }
        catch (Exception ee)
        {
            Response.Write("数据绑定定单信息时出错！" + ee.Message);
        }
        finally
        {
            // Close runs even when Fill or the row loop throws.
            Exsql.Close();
        }
        return ss;
    }
    /// <summary>
    /// Only the exact value 1 counts as processed; every other number falls to the else branch.
    /// </summary>
    public string IsR(int num)
    {
        string rr = "";
        if (num == 1)
        {
            rr = "<font color=red>已处理</font>";
        }
        else
        {
            rr = "未处理";
        }
        return rr;
    }
    /// <summary>
    /// Post 1, 2 and 3 map to EMS, POST and EXPRESS; any other value leaves proPost empty. A link
    /// is produced only when the first YX_HankOk read is 1 and num is not 1. Example: num 0, Post
    /// 2, YX_HankOk 1 gives a StandardPay.aspx link with proPost=POST.
    /// </summary>
    public string IsPay(int num, string pname, string pprice, string pfee, int Post)
    {
        string strPost = "";
        switch (Post)
        {
            case 1: strPost = "EMS"; break;
            case 2: strPost = "POST"; break;
            case 3: strPost = "EXPRESS"; break;
            default: break;
        }
        string aa = "";
        Exsql.Open();
        string sqlstr = "select YX_HankOk from YX_Onlinepayment";
        SqlDataReader SqlReder = Exsql.Re_dr(sqlstr);
        int YX_HankOk = 0;
        //检索数据，用于绑定
        if (SqlReder.Read())
        {
            // Only the first row's value is used. With no rows YX_HankOk stays 0, so no link is
            // produced.
            YX_HankOk = Convert.ToInt16(SqlReder[0]);
        }
        SqlReder.Close();
        if (YX_HankOk == 1)
        {
            if (num == 1) { aa = ""; }
            else { aa = "<a href='../StandardPay.aspx?proName=" + pname + "&proPrice=" + pprice + "&proPost=" + strPost + "' target='_blank'>在线支付</a>"; }
        }
        else { aa = ""; }
        return aa;
    }
    /// <summary>
    /// Trims, truncates to maxlength, then drops spaces, double quotes, '&lt;', '&gt;' and finally
    /// single quotes. '!' and '=' fall to the default and are kept. Example: "\"x = 1!\"" becomes
    /// "x=1!". Null or empty input returns "".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        System.Text.StringBuilder retVal = new System.Text.StringBuilder();
        if (inputstring != null && inputstring != string.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");//过滤空格
                        break;
                    case '\"':
                        retVal.Append("");//过滤双引号
                        break;
                    case '>':
                        retVal.Append("");//过滤大于
                        break;
                    case '<':
                        retVal.Append("");//过滤小于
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
