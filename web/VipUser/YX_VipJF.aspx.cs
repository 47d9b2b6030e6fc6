/*
 * Renders the member points page from the Yx_VipJF template and handles gift redemption. Page_Load
 * reads the member's YX_JF points and expands the template with them, with bindMy's redemption
 * history and with bind's gift list, then writes it out. When the request carries Flag=DH, it then
 * redeems the chosen gift: it rereads the cost from YX_Lp, checks stock and points, and calls
 * CutLp, CutJF and InsertOKJP in that order. Every method opens and closes the one Exsql object
 * around its own work.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class VipUser_YX_VipJF : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        Exsql.Open();
        string SqlText;
        // Stays empty when the user has no YX_UserInfo row.
        string JF = "";
        SqlText = "select YX_JF from YX_UserInfo where YX_User=@YX_User";
        SqlCommand SqlCom = new SqlCommand(SqlText, Exsql.con);
        SqlCom.Parameters.AddWithValue("@YX_User", Session["username"].ToString());
        SqlDataReader SqlReader = SqlCom.ExecuteReader();
        if (SqlReader.Read())
        {
            JF = SqlReader["YX_JF"].ToString();
        }
        SqlReader.Close();
        SqlReader.Dispose();
        Exsql.Close();
        string allHtml = "";

        StringBuilder sbContent = new StringBuilder();

        DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
        allHtml = cms.GetAllTag("Yx_VipJF");//读取页面,用包含html标签的字符串接受

        allHtml = cms.GetUserTag(allHtml);//替换用户自定义标签
        allHtml = cms.ReplaceHtmlTag(allHtml);//替换Html标签
        allHtml = cms.GetStaticTag(allHtml);//替换前台静态标签
        //再调用一次,将前台样式里包含的静态标签也替换
        allHtml = cms.GetStaticTag(allHtml);//替换前台静态标签

        sbContent.Append(allHtml);
        
        // The page is written before the Flag=DH branch below runs, so the points and lists shown
        // are those from before any redemption in this request.
        sbContent.Replace("{$Hope_UserJF$}", JF);
        sbContent.Replace("{$Hope_UserLP$}", bindMy());
        sbContent.Replace("{$Hope_Lp$}", bind());

        sbContent.Replace("{$Hope_Skin$}", cms.SitSkinName());

        Response.Write(sbContent.ToString());

        if (Request["Flag"] == "DH")
        {
            DrabeTra.DrabeTra_fc.Check_num(Request["YX_ID"]);
            DrabeTra.DrabeTra_fc.Check_num(Request["ProJF"]);
            // Convert.ToInt16 limits the gift id to -32768 to 32767; a larger number throws
            // OverflowException.
            int lpId = Convert.ToInt16(Request["YX_ID"]);
            double proJF = 0;
            string jpName = "";
            bool lpFound = false;
            Exsql.Open();
            // Cost and name come from this row, not from the ProJF and JPName values in the link.
            // The YX_LpNum>0 condition makes a sold-out gift look the same as a missing one.
            SqlCommand LpCom = new SqlCommand("select YX_LpJF,YX_LpName from YX_Lp where YX_ID=@YX_ID and YX_LpNum>0", Exsql.con);
            LpCom.Parameters.AddWithValue("@YX_ID", lpId);
            SqlDataReader LpReader = LpCom.ExecuteReader();
            if (LpReader.Read())
            {
                lpFound = true;
                proJF = Convert.ToDouble(LpReader["YX_LpJF"]);
                jpName = LpReader["YX_LpName"].ToString();
            }
            LpReader.Close();
            LpReader.Dispose();
            Exsql.Close();
            if (!lpFound)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("对不起！该礼品不存在或已兑换完");
                return;
            }
            // JF is the text read at the top. For example, 150 points against a 200-point gift
            // stops here with the not-enough-points message, while 200 against 200 goes on.
            if (Convert.ToDouble(JF) < proJF)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("对不起！你的积分不够");
                return;
            }
            // Stock, points and the history row are written by three separate statements, each
            // opening and closing Exsql on its own.
            CutLp(lpId);
            CutJF(proJF);
            InsertOKJP(jpName, Request["JPPic"], Session["username"].ToString(), proJF);
            DrabeTra.DrabeTra_fc.Show_Msg("奖品兑换成功!，请等待管理员的确认");
            return;
        }
        bindMy();
        bind();
    }
    private string bind()
    {
        StringBuilder SqlText = new StringBuilder();
        string Text = "";

        SqlText.Append(" <table border=1 bordercolor='#F7F7F7' cellpadding='0' cellspacing='0' width='100%'>");
        SqlText.Append("<tr bgcolor='#ff9900'><td height='26px' style='color:#ffffff;'><b>礼品名称</b></td><td style='color:#ffffff;'><b>礼品价格</b></td><td style='color:#ffffff;'><b>所需积分</b></td><td style='color:#ffffff;'><b>兑换奖品</b></td></tr>");
        string cmdText = "select * from YX_Lp where YX_LpNum>0";
        // SqlDataAdapter.Fill opens the connection when it is closed and closes it again
        // afterwards, so bind needs no Exsql.Open.
        SqlDataAdapter oda_1 = new SqlDataAdapter(cmdText, Exsql.con);
        DataSet sth_ds = new DataSet();
        oda_1.Fill(sth_ds, "Html");
        DataTable table_1 = sth_ds.Tables["Html"];
        for (int i = 0; i < table_1.Rows.Count; i++)
        {
            DataRow row_1 = table_1.Rows[i];
            // Each exchange link returns to this page with Flag=DH. For a gift with YX_ID 5 and
            // YX_LpJF 200 it reads ?Flag=DH&YX_ID=5&ProJF=200&JPName= followed by the name and an
            // empty JPPic. CheckImg supplies the default picture for an empty path.
            Text = Text + " <tr><td height='20px'><table><tr><td><img src='../" + CheckImg(row_1["YX_LpPic"].ToString()) + "' width='80px' height='50px' /></td></tr><tr><td><a href='Show_LpPic.aspx?YX_ID=" + row_1["YX_ID"].ToString() + "'>" + row_1["YX_LpName"].ToString() + "</a></td></tr></table></td><td>" + row_1["YX_LpPrie"].ToString() + "元</td><td>" + row_1["YX_LpJF"].ToString() + "分</td><td><a href='?Flag=DH&YX_ID=" + row_1["YX_ID"].ToString() + "&ProJF=" + row_1["YX_LpJF"].ToString() + "&JPName=" + row_1["YX_LpName"].ToString() + "&JPPic=' style='color:Red'>我要兑换</a></td></tr>";
        }
        SqlText.Append(Text);
        SqlText.Append("</table>");
        return SqlText.ToString();
    }
    /// <summary>
    /// Lists the current user's YX_OkJP rows with the points spent and the StatLp label of
    /// YX_LpStat.
    /// </summary>
    private string bindMy()
    {
        StringBuilder SqlText = new StringBuilder();
        string Text = "";
        SqlText.Append(" <table border=1 bordercolor='#F7F7F7' cellpadding='0' cellspacing='0' width='100%'>\r\n        <tr bgcolor='#ff9900'><td height='26px' style='color:#ffffff;'><b>礼品名称</b></td><td style='color:#ffffff;'><b>所需积分</b></td><td style='color:#ffffff;'><b>奖品状态</b></td></tr>");
        Exsql.Open();
        string cmdText = "select * from YX_OkJP where YX_UserName=@YX_UserName";
        SqlDataAdapter oda_1 = new SqlDataAdapter(cmdText, Exsql.con);
        oda_1.SelectCommand.Parameters.AddWithValue("@YX_UserName", Session["username"].ToString());
        DataSet sth_ds = new DataSet();
        oda_1.Fill(sth_ds, "h1");
        Exsql.Close();
        DataTable table_1 = sth_ds.Tables["h1"];
        for (int i = 0; i < table_1.Rows.Count; i++)
        {
            DataRow row_1 = table_1.Rows[i];
            Text = Text + "   <tr><td height='20px'>" + row_1["YX_JPName"].ToString() + "</td><td>" + row_1["YX_JF"].ToString() + "分</td><td>" + StatLp(Convert.ToInt16(row_1["YX_LpStat"])) + "</td></tr>";
         
        }
        SqlText.Append(Text);
        return SqlText.ToString();
    }
    private void CutJF(double Projf)//扣除积分
    {
        Exsql.Open();
        string SqlText;
        // The subtraction happens inside the UPDATE, so it works from the stored balance rather
        // than from the JF text read earlier.
        SqlText = "update YX_UserInfo set YX_JF=YX_JF-@Projf where YX_User=@YX_User";
        SqlCommand Sqlcom = new SqlCommand(SqlText, Exsql.con);
        Sqlcom.Parameters.AddWithValue("@Projf", Projf);
        Sqlcom.Parameters.AddWithValue("@YX_User", Session["username"].ToString());
        Sqlcom.ExecuteNonQuery();
        Exsql.Close();
    }
    private void InsertOKJP(string JPname, string JPPic, string Username, double Jf)//扣除积分接着写入数据表YX_OKJP
    {
        Exsql.Open();
        string SqlText;
        SqlText = "insert into YX_OKJP (YX_UserName,YX_JPPic,YX_JPName,YX_JF) values (@YX_UserName,@YX_JPPic,@YX_JPName,@YX_JF)";
        SqlCommand Sqlcom = new SqlCommand(SqlText, Exsql.con);
        // The three text parameters are VarChar of size 50, so longer strings are cut to 50
        // characters when sent; the points go as Float to match the double proJF.
        Sqlcom.Parameters.Add(new SqlParameter("@YX_UserName", System.Data.SqlDbType.VarChar, 50));
        Sqlcom.Parameters.Add(new SqlParameter("@YX_JPPic", System.Data.SqlDbType.VarChar, 50));
        Sqlcom.Parameters.Add(new SqlParameter("@YX_JPName", System.Data.SqlDbType.VarChar, 50));
        Sqlcom.Parameters.Add(new SqlParameter("@YX_JF", System.Data.SqlDbType.Float));
        Sqlcom.Parameters[0].Value = Username;
        Sqlcom.Parameters[1].Value = JPPic;
        Sqlcom.Parameters[2].Value = JPname;
        Sqlcom.Parameters[3].Value = Jf;
        Sqlcom.ExecuteNonQuery();
        Exsql.Close();

    }

    /// <summary>
    /// 0 gives the unprocessed label; every other value gives the processed label.
    /// </summary>
    public string StatLp(int Sta)
    {
        string Text = "";
        if (Sta == 0)
        {
            Text = "未处理";
        }
        else
        {
            Text = "已处理";
        }
        return Text;
    }
    private void CutLp(int id)//扣除库中礼品数目
    {
        string SqlTest;
        // Takes exactly one per call; the YX_LpNum>0 condition of the earlier select is the only
        // stock check before it.
        SqlTest = "update YX_Lp set YX_LpNum=YX_LpNum-1 where YX_ID=" + id;
        Exsql.Open();
        Exsql.YX_ExecSql(SqlTest);
        Exsql.Close();
    }
    /// <summary>
    /// Only an empty string gets the default gift picture; any other value, whitespace included, is
    /// returned unchanged.
    /// </summary>
    public string CheckImg(string temp)
    {
        string temp1 = "";
        if (temp == "")
        {
            temp1 = "YX_UpFile/UserJB/DefaultLp.jpg";
        }
        else
        {
            temp1 = temp;
        }
        return temp1;
    }
}
