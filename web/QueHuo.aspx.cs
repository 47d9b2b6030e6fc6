/*
 * Saves a registration of up to five category/product pairs plus a name, phone and email, then
 * shows the QueHuo page. When Flag is Save, the values go into one QueHuo row through a
 * parameterized command, and Show_Msg is called with a thanks message and QueHuo.aspx. In every
 * case the QueHuo template is then rendered with its skin placeholder filled.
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
using System.Text;
using System.Data.SqlClient;

public partial class QuHuo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql Exsql = new YX_sql();

        #region 保存记录
        if (Request["Flag"] == "Save")
        {

            string sql = "Insert into QueHuo (ProclassClass1,ProName1,ProclassClass2,ProName2,ProclassClass3,ProName3,ProclassClass4,ProName4,ProclassClass5,ProName5,PresonName,Tel,email) values ";
            sql += "(@ProclassClass1,@ProName1,@ProclassClass2,@ProName2,@ProclassClass3,@ProName3,@ProclassClass4,@ProName4,@ProclassClass5,@ProName5,@PresonName,@Tel,@email)";
            // The command is bound to Exsql.con before the connection opens, and the connection is
            // opened only around ExecuteNonQuery.
            SqlCommand excmd = new SqlCommand(sql, Exsql.con);
            excmd.Parameters.Add(new SqlParameter("@ProclassClass1", SqlDbType.VarChar, 50));
            excmd.Parameters.Add(new SqlParameter("@ProName1", SqlDbType.VarChar, 100));
            excmd.Parameters.Add(new SqlParameter("@ProclassClass2", SqlDbType.VarChar, 50));
            excmd.Parameters.Add(new SqlParameter("@ProName2", SqlDbType.VarChar, 100));
            excmd.Parameters.Add(new SqlParameter("@ProclassClass3", SqlDbType.VarChar, 50));
            excmd.Parameters.Add(new SqlParameter("@ProName3", SqlDbType.VarChar, 100));
            excmd.Parameters.Add(new SqlParameter("@ProclassClass4", SqlDbType.VarChar, 50));
            excmd.Parameters.Add(new SqlParameter("@ProName4", SqlDbType.VarChar, 100));
            excmd.Parameters.Add(new SqlParameter("@ProclassClass5", SqlDbType.VarChar, 50));
            excmd.Parameters.Add(new SqlParameter("@ProName5", SqlDbType.VarChar, 100));
            excmd.Parameters.Add(new SqlParameter("@PresonName", SqlDbType.VarChar, 50));
            excmd.Parameters.Add(new SqlParameter("@Tel", SqlDbType.VarChar, 50));
            excmd.Parameters.Add(new SqlParameter("@email", SqlDbType.VarChar, 50));

            // Indices follow the add order above: nameN fills ProclassClassN, prodnameN fills
            // ProNameN, and uid fills PresonName. A missing field leaves Value null, which
            // SqlClient rejects as not supplied. Nothing here catches that, so the request fails
            // before the template is written.
            excmd.Parameters[0].Value = Request["name1"];
            excmd.Parameters[1].Value = Request["prodname1"];
            excmd.Parameters[2].Value = Request["name2"];
            excmd.Parameters[3].Value = Request["prodname2"];
            excmd.Parameters[4].Value = Request["name3"];
            excmd.Parameters[5].Value = Request["prodname3"];
            excmd.Parameters[6].Value = Request["name4"];
            excmd.Parameters[7].Value = Request["prodname4"];
            excmd.Parameters[8].Value = Request["name5"];
            excmd.Parameters[9].Value = Request["prodname5"];
            excmd.Parameters[10].Value = Request["uid"];
            excmd.Parameters[11].Value = Request["tel"];
            excmd.Parameters[12].Value = Request["email"];
            Exsql.Open();
            excmd.ExecuteNonQuery();
            Exsql.Close();
            DrabeTra_fc.Show_Msg("感谢你的登记,我们会尽快处理", "QueHuo.aspx");
        }
        #endregion


        //资源管理变量...
        DrabeTra_CMS cscn = new DrabeTra_CMS();
        string str = "";
        StringBuilder sb = new StringBuilder();
        str = cscn.GetAllTag("QueHuo");
        str = cscn.GetUserTag(str);
        str = cscn.ReplaceHtmlTag(str);
        str = cscn.GetStaticTag(str);
        sb.Append(str);

        // Only the skin placeholder is replaced on this page.
        sb.Replace("{$Hope_Skin$}", cscn.SitSkinName());
        Response.Write(sb.ToString());
        Exsql.Close();
    }

}
