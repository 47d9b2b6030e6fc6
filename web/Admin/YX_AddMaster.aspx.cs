/*
 * Adds an administrator account to YX_Manage, or changes an existing account's name and password
 * after checking the old one. The second case applies when the page is opened with EXC=XXX and a
 * numeric YX_MID. Page_Load chooses the visible panel on first load and fills in the name box in
 * edit mode. Passwords are stored as the MD5 hash of DrabeTra_fc.newstr applied to the typed text,
 * and the insert and the old-password check must apply the same steps for the hashes to match.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Web.Security;
public partial class YX_AddMaster : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
          this.Page.Title = Application["http"].ToString();

        string YX_MID = Request.QueryString["YX_MID"];//读取id
        // When Exec_check returns true, the request leaves for index.aspx before anything else
        // runs.
        if (DrabeTra_fc.Exec_check())
        {
            Response.Redirect("index.aspx");
        }

        //判断id是否为空 或是否是int值
        if (YX_MID != null)
        {
            // A YX_MID that fails RteNum leads to the error page instead.
            if (!DrabeTra_fc.RteNum(YX_MID))
            {
                Server.Transfer("../erro.html", false);
                Response.End();   
            }
        
        }

        if (!IsPostBack)
        {
            if (Request.QueryString["EXC"] == "XXX")
            {
                P1.Visible = true;
                P2.Visible = false;
                DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
                // Convert.ToInt16 throws for an id outside the 16-bit range, and Rows[0] throws
                // when no row has that id.
                string strSQL = "select * from YX_Manage where YX_ID="+System.Convert.ToInt16(YX_MID);
                DataSet Ds = db.Db_ds(strSQL, "YX"); 
                Tb1.Text = Ds.Tables["YX"].Rows[0]["YX_AdminUser"].ToString();
            }
            else
            {
                P2.Visible = true;
                P1.Visible = false;
               
            }
        }

    }
    //add
    protected void Button1_Click(object sender, EventArgs e)
    {
        //防注入
        DrabeTra_fc.check_str(YX_Manage.Text); DrabeTra_fc.check_str(YX_Pwd.Text);
        //检查用户名是否已经存在
        string strSel = "select * from YX_Manage where YX_AdminUser='" + YX_Manage.Text.Replace("'", "''") + "'";
        // Quotes in the name are doubled so the literal stays intact; any row returned means the
        // name is already taken.
        SqlDataReader Dr = Exsql.Re_dr(strSel);
        if (Dr.Read())
        {
            Response.Write("<script language=javascript>alert('此用户名已经存在！');history.back();</script>");
            Dr.Close();
            // Response.End stops the request, so the insert below is skipped; the reader is closed
            // first because End does not return.
            Response.End();
        }
        Dr.Close();

        Exsql.Open();
        // New accounts start with YX_Diction set to nine zeros separated by pipes.
        string sql = "insert into YX_Manage (YX_AdminUser,YX_Pwd,YX_Diction) values (@YX_AdminUser,@YX_Pwd,'0|0|0|0|0|0|0|0|0')";
        SqlCommand com = new SqlCommand(sql, Exsql.con);
        com.Parameters.Add(new SqlParameter("@YX_AdminUser", SqlDbType.VarChar, 20));
        com.Parameters["@YX_AdminUser"].Value = YX_Manage.Text;
        com.Parameters.Add(new SqlParameter("@YX_Pwd", SqlDbType.VarChar, 50));
        // The parameter allows 50 characters, and the MD5 hex string stored here has 32.
        com.Parameters["@YX_Pwd"].Value = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra.DrabeTra_fc.newstr(YX_Pwd.Text.ToString()), "md5");
        com.ExecuteNonQuery();
        Exsql.Close();
        Server.Transfer("YX_Success.html");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // A missing YX_MID converts to 0.
        int YX_MID = Convert.ToInt16(Request.QueryString["YX_MID"]);
        DrabeTra_fc.check_str(Tb1.Text); DrabeTra_fc.check_str(tb2.Text); DrabeTra_fc.check_str(tb3.Text); 
        //数据初始化
        string A = Tb1.Text;//管理员名
        string B = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra.DrabeTra_fc.newstr(tb2.Text.ToString()), "md5");//原密码MD5
        string C = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra.DrabeTra_fc.newstr(tb3.Text), "md5");
        
        //修改密码
        string strSQL = "select count(*) From YX_Manage Where YX_Pwd='" + B + "' and YX_ID="+YX_MID+"";
        Exsql.Open();
        SqlCommand Dc = new SqlCommand(strSQL, Exsql.con);
        // A count of zero means no row with this id has the typed old password.
        int i = Convert.ToInt16(Dc.ExecuteScalar());
        Exsql.Close();
        if (i == 0)
        {
            Response.Write("<script language=javascript>alert('密码输入错误！请重新输入！');history.back();</script>");
            Response.End();
            return;
        }
         DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
         // Both the name and the new password hash are written; quotes in the name are doubled as
         // in the existence check.
         db.YX_ExecSql("update YX_Manage set YX_AdminUser='" + A.Replace("'", "''") + "',YX_Pwd='" + C + "' where YX_ID=" + YX_MID + "");
         DrabeTra_fc.Show_Msg("修改成功！", "YX_SystemMaster.aspx");
    }

}
