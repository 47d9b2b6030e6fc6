/*
 * Admin page that shows and edits payment settings kept in two tables. On the first request,
 * Page_Load reads three YX_Onlinepayment rows (YX_ID 1, 2 and 11) and three YX_Zffs rows (YX_Type
 * 0, 1 and 2) into labels, text boxes and check boxes. Each button handler writes one of those
 * rows back: it turns its check box into a 1/0 flag, builds an UPDATE string, runs it through the
 * shared Exsql object and then calls Show_Msg with this page's own name. Every database step is
 * wrapped in its own Exsql.Open and Exsql.Close pair.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
using System.Linq;

public partial class Admin_Matches_YX_OnlineHK : System.Web.UI.Page
{
    /// <summary>
    /// Shared by Page_Load and every click handler; each block calls Open before its query and
    /// Close after it, so the pairs must stay balanced when steps are added.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    /// <summary>
    /// sql is reused by every button handler for its UPDATE text, while sql2 to sql6 are only used
    /// for the SELECTs in Page_Load.
    /// </summary>
    string sql="";
    string sql2 = "";
    string sql3 = "";
    string sql4 = "";
    string sql5 = "";
    string sql6 = "";
    protected void Page_Load(object sender, EventArgs e)
    {
         // Page_Load runs before click handlers, so reloading on a postback would overwrite the
         // admin's edits with database values before the handler reads the controls.
         if (!IsPostBack)//第一次指定对象时为空，回发时不为空！
        {
             //支付宝
             Exsql.Open();
             sql = "select * from [YX_Onlinepayment] where YX_ID=1";
             SqlDataReader dr = Exsql.Re_dr(sql);
             // If the row is missing, the controls keep their markup defaults and no error is
             // raised.
             if (dr.Read())
             {
                 // The label only displays the id; the matching update in Button1_Click uses the
                 // literal YX_ID=1, not this label.
                 Label1.Text = dr["YX_ID"].ToString();
                 TextBox2.Text = dr["YX_HankName"].ToString();
                 TextBox3.Text = dr["YX_HankUser"].ToString();
                 TextBox4.Text = dr["YX_HankXX"].ToString();
                 TextBox7.Text = dr["YX_AdiUser"].ToString();
                 // Only a stored value of 1 ticks the box; 0, 2 or any other number leaves it
                 // unticked. A DBNull value makes Convert.ToInt16 throw.
                 int strc = Convert.ToInt16(dr["YX_HankOk"]);
                 if (strc == 1)
                 {
                     CheckBox1.Checked = true;
                 }
                 else
                 {
                     CheckBox1.Checked = false;
                    
                 }
             }
             // The reader is closed before Exsql.Close so the next block starts with no open
             // reader.
             dr.Close();
             Exsql.Close();
             //网银在线
             Exsql.Open();
             // This row has no YX_AdiUser field on the page, and Button2_Click leaves that column
             // untouched.
             sql2 = "select * from [YX_Onlinepayment] where YX_ID=2";
             SqlDataReader dr2 = Exsql.Re_dr(sql2);
             if (dr2.Read())
             {
                 Label2.Text = dr2["YX_ID"].ToString();
                 TextBox1.Text = dr2["YX_HankName"].ToString();
                 TextBox5.Text = dr2["YX_HankUser"].ToString();
                 TextBox6.Text = dr2["YX_HankXX"].ToString();
                 int strc2 = Convert.ToInt16(dr2["YX_HankOk"]);
                 if (strc2 == 1)
                 {
                     CheckBox2.Checked = true;
                 }
                 else
                 {
                     CheckBox2.Checked = false;

                 }
             }
             dr2.Close();
             Exsql.Close();
             //财付通
             Exsql.Open();
             // Row 11 carries the same five fields as row 1, including YX_AdiUser.
             sql3 = "select * from [YX_Onlinepayment] where YX_ID=11";
             SqlDataReader dr3 = Exsql.Re_dr(sql3);
             if (dr3.Read())
             {
                 Label3.Text = dr3["YX_ID"].ToString();
                 TextBox8.Text = dr3["YX_HankName"].ToString();
                 TextBox9.Text = dr3["YX_HankUser"].ToString();
                 TextBox10.Text = dr3["YX_HankXX"].ToString();
                 TextBox11.Text = dr3["YX_AdiUser"].ToString();
                 int strc3 = Convert.ToInt16(dr3["YX_HankOk"]);
                 if (strc3 == 1)
                 {
                     CheckBox3.Checked = true;
                 }
                 else
                 {
                     CheckBox3.Checked = false;

                 }
            }
            dr3.Close();
            Exsql.Close();
            //担保
            Exsql.Open();
            // YX_Zffs rows are picked by YX_Type, not YX_ID; if several rows share a type, only
            // the first one returned is shown.
            sql4 = "select * from [YX_Zffs] where YX_Type=0 ";
            SqlDataReader dr4 = Exsql.Re_dr(sql4);
            if (dr4.Read())
            {
                Label4.Text = dr4["YX_ID"].ToString();
                Tb_db.Text = dr4["YX_fs"].ToString();
                int strc4 = Convert.ToInt16(dr4["YX_State"]);
                if (strc4 == 1)
                {
                    Cb_db.Checked = true;
                }
                else
                {
                    Cb_db.Checked = false;

                }
            }
            dr4.Close();
            Exsql.Close();
            //货到
            Exsql.Open();
            // Type 1 row feeds Tb_hd and Cb_hd, saved by Button9_Click.
            sql5 = "select * from [YX_Zffs] where YX_Type=1 ";
            SqlDataReader dr5 = Exsql.Re_dr(sql5);
            if (dr5.Read())
            {
                Label5.Text = dr5["YX_ID"].ToString();
                Tb_hd.Text = dr5["YX_fs"].ToString();
                int strc5 = Convert.ToInt16(dr5["YX_State"]);
                if (strc5 == 1)
                {
                    Cb_hd.Checked = true;
                }
                else
                {
                    Cb_hd.Checked = false;

                }
            }
            dr5.Close();
            Exsql.Close();

            //款到
            Exsql.Open();
            // Type 2 row feeds Tb_kd and Cb_kd, saved by Button11_Click.
            sql6 = "select * from [YX_Zffs] where YX_Type=2 ";
            SqlDataReader dr6 = Exsql.Re_dr(sql6);
            if (dr6.Read())
            {
                Label6.Text = dr6["YX_ID"].ToString();
                Tb_kd.Text = dr6["YX_fs"].ToString();
                int strc6 = Convert.ToInt16(dr6["YX_State"]);
                if (strc6 == 1)
                {
                    Cb_kd.Checked = true;
                }
                else
                {
                    Cb_kd.Checked = false;

                }
            }
            dr6.Close();
            Exsql.Close();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The check box is stored as the number 1 or 0, matching the == 1 test used when loading.
        int hc = 0;
        if (CheckBox1.Checked)
        {
            hc = 1;
        }
        else {
            hc = 0 ;
        }
        Exsql.Open();
        // Each text value goes through DrabeTra_fc.newstr before being placed inside quotes, while
        // hc is appended unquoted as a number.
        sql="Update [YX_Onlinepayment] set YX_HankName='"+DrabeTra_fc.newstr(TextBox2.Text)+"',YX_HankUser='"+DrabeTra_fc.newstr(TextBox3.Text)+"',YX_HankXX='"+DrabeTra_fc.newstr(TextBox4.Text)+"',YX_HankOk="+hc+",YX_AdiUser='"+DrabeTra_fc.newstr(TextBox7.Text)+"' where YX_ID=1";
        Exsql.YX_ExecSql(sql);
        Exsql.Close();
        // Called only after Close, so the update has finished before the message is shown.
        DrabeTra_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        int hc = 0;
        if (CheckBox2.Checked)
        {
            hc = 1;
        }
        else
        {
            hc = 0;
        }
        Exsql.Open();
        // YX_AdiUser is left out here, so that column keeps whatever value it already had.
        sql = "Update [YX_Onlinepayment] set YX_HankName='" + DrabeTra_fc.newstr(TextBox1.Text) + "',YX_HankUser='"+DrabeTra_fc.newstr(TextBox5.Text)+"',YX_HankXX='"+DrabeTra_fc.newstr(TextBox6.Text)+"',YX_HankOk="+hc+" where YX_ID=2";
        Exsql.YX_ExecSql(sql);
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        int hc = 0;
        if (CheckBox3.Checked)
        {
            hc = 1;
        }
        else
        {
            hc = 0;
        }
        Exsql.Open();
        sql = string.Empty;
        // Only TextBox8 is trimmed; the other fields are saved exactly as typed, surrounding
        // spaces included.
        sql = "Update [YX_Onlinepayment] set YX_HankName='"+DrabeTra_fc.newstr(TextBox8.Text.Trim())+"',YX_HankUser='"+DrabeTra_fc.newstr(TextBox9.Text)+"',YX_HankXX='"+DrabeTra_fc.newstr(TextBox10.Text)+"',YX_AdiUser='"+DrabeTra_fc.newstr(TextBox11.Text)+"',YX_HankOk="+hc+" where YX_ID=11";
        Exsql.YX_ExecSql(sql);
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
    }
    protected void Button7_Click(object sender, EventArgs e)
    {
        int hc = 0;
        if (Cb_db.Checked)
        {
            hc = 1;
        }
        else
        {
            hc = 0;
        }
        Exsql.Open();
        sql = string.Empty;
        // The WHERE clause matches on type, so every row with YX_Type 0 is updated, although
        // Page_Load shows only the first.
        sql = "Update [YX_Zffs] set YX_fs='" + DrabeTra_fc.newstr(Tb_db.Text.Trim()) + "',YX_State=" + hc + " where YX_Type=0";
        Exsql.YX_ExecSql(sql);
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
    }
    protected void Button11_Click(object sender, EventArgs e)
    {
        int hc = 0;
        if (Cb_kd.Checked)
        {
            hc = 1;
        }
        else
        {
            hc = 0;
        }
        Exsql.Open();
        sql = string.Empty;
        // Button11 saves type 2 and Button9 saves type 1, so the button numbers do not follow the
        // type order.
        sql = "Update [YX_Zffs] set YX_fs='" + DrabeTra_fc.newstr(Tb_kd.Text.Trim()) + "',YX_State=" + hc + " where YX_Type=2";
        Exsql.YX_ExecSql(sql);
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
    }
    protected void Button9_Click(object sender, EventArgs e)
    {
        int hc = 0;
        if (Cb_hd.Checked)
        {
            hc = 1;
        }
        else
        {
            hc = 0;
        }
        Exsql.Open();
        sql = string.Empty;
        // Uses Tb_hd and Cb_hd, the controls Page_Load filled from the type 1 row.
        sql = "Update [YX_Zffs] set YX_fs='" + DrabeTra_fc.newstr(Tb_hd.Text.Trim()) + "',YX_State=" + hc + " where YX_Type=1";
        Exsql.YX_ExecSql(sql);
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
    }
}
