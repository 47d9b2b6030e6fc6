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
using System.Text;
using RALTAFEN.ProductPages;
using DrabeTra;

public partial class VipUser_Yx_ModiPass : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Save is handled on a plain request, before the page itself is rendered.
        if (!IsPostBack)
        {
            if (Request["Action"] == "Save")
            {
                Update();
            }
            string Pagestr = "";
            StringBuilder builder = new StringBuilder();
            DrabeTra_CMS chope = new DrabeTra_CMS();
            Pagestr = chope.GetAllTag("Yx_ModiPass");

            Pagestr = chope.GetUserTag(Pagestr);
            Pagestr = chope.ReplaceHtmlTag(Pagestr);
            Pagestr = chope.GetStaticTag(Pagestr);
            Pagestr = chope.GetStaticTag(Pagestr);
            builder.Append(Pagestr);
	        builder.Replace("{$Hope_Skin$}", chope.SitSkinName().ToString());
            Response.Write(builder.ToString());
        }
    }

    protected void Update()
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }

        // Despite its name, oldPassWord hashes the newpassword field, and passWord below hashes
        // oldpassword. Both go through the same filter. The maxlength equals the input length, so
        // nothing is cut; only trimming and character removal apply.
        string oldPassWord = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(ClearInputString(Request["newpassword"], Request["newpassword"].Length)), "md5");

        // HashPasswordForStoringInConfigFile returns upper-case hexadecimal. The stored
        // YX_UserPassWd must use the same form for the comparison below to match.
        string passWord = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(ClearInputString(Request["oldpassword"], Request["oldpassword"].Length)), "md5");
        
        string strSql;
        strSql = "SELECT * FROM YX_UserInfo WHERE YX_UserID=@YX_UserID";
        
        SqlCommand sqlCommand = new SqlCommand(strSql, Exsql.con);
        sqlCommand.Parameters.AddWithValue("@YX_UserID", Session["userid"].ToString());
        SqlDataReader dataReader=null;
        try
        {
            dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ex)
        {
            Response.Write("查询用户信息时出错！<br>" + ex.Message);

        }
        // If no user row exists, nothing is changed and no message is shown.
        if (dataReader.Read())
        {
            if (passWord == dataReader["YX_UserPassWd"].ToString())
            {
                // Closing the reader also closes the connection (CloseConnection) before
                // ModifyPassword opens it again.
                dataReader.Close();
                ModifyPassword(oldPassWord);   
               
            }
            else
            {
                DrabeTra_fc.Show_Msg("密码不正确，请从新输入");
                dataReader.Close();
            }          
        }
    }    

    /// <summary>
    /// Stores the given hash for the session user. On failure it writes the error and returns
    /// without the success message.
    /// </summary>
    private void ModifyPassword(string passWord)
    {
        
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }


        string strSql;
        strSql = "UPDATE YX_UserInfo SET YX_UserPassWd=@YX_UserPassWd WHERE YX_UserID=@YX_UserID";

        SqlCommand sqlCommand = new SqlCommand(strSql, Exsql.con);

        // An MD5 hex hash is 32 characters, within the 50 declared here.
        sqlCommand.Parameters.Add(new SqlParameter("@YX_UserPassWd", SqlDbType.VarChar, 50));

        sqlCommand.Parameters[0].Value = passWord;

        sqlCommand.Parameters.AddWithValue("@YX_UserID", Session["userid"].ToString());
       
        try
        {
            sqlCommand.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            Response.Write("修改密码时出错！<br>" + ex.Message);
            Exsql.Close();
            return;
        }
        Exsql.Close();

        DrabeTra_fc.Show_Msg("操作成功","Yx_ModiPass.aspx");
        
    }
    /// <summary>
    /// Trims, cuts to maxlength, and drops spaces, double quotes, &lt; and &gt; (and then single
    /// quotes) anywhere in the string. Example: " a b'&lt;c&gt; " becomes "abc". Null or empty
    /// input gives "".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();
        if (inputstring != null && inputstring != string.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength) inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");
                        continue;
                    case '\"':
                        retVal.Append("");
                        continue;
                    case '>':
                        retVal.Append("");
                        continue;
                    case '<':
                        retVal.Append("");
                        continue;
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
