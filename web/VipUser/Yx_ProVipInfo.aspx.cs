/*
 * Shows and saves the logged-in member's product contact details (person, address, email,
 * postcode, phone) stored in YX_UserInfo. On a first request, Action=Save makes Update write the
 * five form fields for Session["userid"]. ProInfoShowBind then reads that user's row into the
 * fields t1 to t5, and each is HTML-encoded into the Yx_ProVipInfo template. Because the save runs
 * before the read, the page shows the values just stored. Both methods share the Exsql connection.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Data.SqlClient;
using DrabeTra;

public partial class VipUser_Yx_ProVipInfo : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

    /// <summary>
    /// Order as filled by ProInfoShowBind: t1 person, t2 address, t3 email, t4 postcode, t5 phone.
    /// Page_Load maps t3 to the email placeholder and t2 to the address placeholder.
    /// </summary>
    public string t1 = "1";
    public string t2 = "1";
    public string t3 = "1";
    public string t4 = "";
    public string t5 = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            // The save is keyed on the Action request value, not on postback, so it happens on the
            // same non-postback request that renders the page.
            if (Request["Action"] == "Save")
            {
                Update();
            }
            // A missing Session["userid"] makes ToString throw, so this page needs a logged-in
            // session.
            ProInfoShowBind(Session["userid"].ToString());
            string str = "";
            System.Text.StringBuilder str_temp2 = new System.Text.StringBuilder();  //创建一个StringBuilder对象
            DrabeTra_CMS mylab = new DrabeTra_CMS();
            str = mylab.GetAllTag("Yx_ProVipInfo");
            str = mylab.GetUserTag(str);
            str = mylab.ReplaceHtmlTag(str);   //将固定标签替换
            str = mylab.GetStaticTag(str);
            str = mylab.GetStaticTag(str);
            str_temp2.Append(str);
            // The values come from stored user input, so each is HTML-encoded before it is
            // substituted.
            str_temp2.Replace("{$Hope_ProUserName$}", Server.HtmlEncode(t1));
            str_temp2.Replace("{$Hope_ProUserEmail$}", Server.HtmlEncode(t3));
            str_temp2.Replace("{$Hope_ProUserAddr$}", Server.HtmlEncode(t2));
            str_temp2.Replace("{$Hope_ProUserPost$}", Server.HtmlEncode(t4));
            str_temp2.Replace("{$Hope_ProUserTel$}", Server.HtmlEncode(t5));
            str_temp2.Replace("{$Hope_Skin$}", mylab.SitSkinName());

            Response.Write(str_temp2.ToString());
        }
    }
    protected void Update()
    {
        // Convert.ToInt32 returns 0 for a null session value, so without a user the UPDATE targets
        // YX_UserID=0.
        int conp_inv = Convert.ToInt32(Session["userid"]);
        //通过ID去判断
        try
        {
            // If Open throws, the error text is written and execution carries on into building and
            // running the command.
            Exsql.Open();
        }
        catch (System.Exception ee)
        {
            Response.Write("数据库连接失败！<br>" + ee.Message);
        }
        // Only the integer user id is appended to the text; the five field values are sent as
        // parameters.
        string str1 = "UPDATE YX_UserInfo SET YX_ProductAddr=@YX_ProductAddr,YX_ProductEmail=@YX_ProductEmail,YX_ProductCode=@YX_ProductCode,YX_ProductTel=@YX_ProductTel,YX_ProductPerson=@YX_ProductPerson where YX_UserID=" + conp_inv + "";

        SqlCommand mysqlcom1 = new SqlCommand(str1, Exsql.con);
        // Values are assigned by index below, so the Add order fixes the mapping: index 2
        // (YX_ProductCode) takes vipppost and index 4 (YX_ProductPerson) takes vippname.
        mysqlcom1.Parameters.Add(new SqlParameter("@YX_ProductAddr", SqlDbType.VarChar, 50));
        mysqlcom1.Parameters.Add(new SqlParameter("@YX_ProductEmail", SqlDbType.VarChar, 50));
        mysqlcom1.Parameters.Add(new SqlParameter("@YX_ProductCode", SqlDbType.VarChar, 50));
        mysqlcom1.Parameters.Add(new SqlParameter("@YX_ProductTel", SqlDbType.VarChar, 50));
        mysqlcom1.Parameters.Add(new SqlParameter("YX_ProductPerson", SqlDbType.VarChar, 50));

        mysqlcom1.Parameters[0].Value = Request["vippaddr"];
        mysqlcom1.Parameters[1].Value = Request["vippemail"];
        mysqlcom1.Parameters[2].Value = Request["vipppost"];
        mysqlcom1.Parameters[3].Value = Request["vipptel"];
        mysqlcom1.Parameters[4].Value = Request["vippname"];
        mysqlcom1.ExecuteNonQuery();
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功", "Yx_ProVipInfo.aspx");
    }
    protected void ProInfoShowBind(string orderId)
    {
        //函数用于表格绑定 绑定表格      
        try
        {
            Exsql.Open();
        }
        catch (System.Exception ee)
        {
            Response.Write("数据库连接失败！<br>" + ee.Message);
        }
        // The orderId argument carries the session user id passed from Page_Load and is bound as
        // @YX_UserID.
        string myuserinfolstr_sql = "SELECT * FROM YX_UserInfo WHERE YX_UserID=@YX_UserID";
        SqlCommand myuserinfolCommand = new SqlCommand(myuserinfolstr_sql, Exsql.con);
        myuserinfolCommand.Parameters.AddWithValue("@YX_UserID", orderId);
        SqlDataReader myUserInfoserReader = null;
        try
        {
            // CloseConnection means closing the reader at the end of this method also closes
            // Exsql.con, so no separate Exsql.Close is needed.
            myUserInfoserReader = myuserinfolCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (System.Exception ee)
        {
            Response.Write("查询用户信息时出错！<br>" + ee.Message);
        }
        //检索数据，用于绑定
        if (myUserInfoserReader.Read())
        {
            t1 = myUserInfoserReader["YX_ProductPerson"].ToString();
            t2 = myUserInfoserReader["YX_ProductAddr"].ToString();
            t3 = myUserInfoserReader["YX_ProductEmail"].ToString();
            t4 = myUserInfoserReader["YX_ProductCode"].ToString();
            t5 = myUserInfoserReader["YX_ProductTel"].ToString();
        }
        else
        {
            Response.Redirect("~/Default.aspx");
        }
        myUserInfoserReader.Close();
    }


    /// <summary>
    /// Trims, cuts to maxlength, drops spaces, double quotes, '&lt;' and '&gt;', then removes
    /// single quotes. Null or empty input gives "". Example with maxlength 20: "  a &lt;b&gt;'c' "
    /// trims to "a &lt;b&gt;'c'", filters to "ab'c'", and ends as "abc". Truncation happens before
    /// filtering, so the result can be shorter than maxlength.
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
