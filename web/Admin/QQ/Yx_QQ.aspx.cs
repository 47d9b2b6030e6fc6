/*
 * Admin page for the Yx_QQ table of online-service contacts: it shows all rows in GridView1,
 * deletes the row named by the id query value, and adds rows from four text boxes. A delete runs
 * on every request carrying an id, postbacks included, before the grid is bound on a first load.
 * An add passes three stages in order. First, Button1_Click requires every field to stay non-empty
 * after ClearInputString. Next, InsertQQ checks the format of the QQ number, name and phone.
 * Finally, the ClearInputString versions of all four fields are stored. Problems are reported by
 * writing text or alert scripts into the response.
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
using System.Data.SqlTypes;
using System.Text;
using System.Text.RegularExpressions;
 
public partial class Admin_QQ_Yx_QQ : System.Web.UI.Page
{
    /// <summary>
    /// Opened by each data method; InsertQQ and BindQQ close it afterwards.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["id"] != null)
        {
            // This runs before the IsPostBack check, so a postback to a URL still carrying id
            // repeats the delete.
            this.DelQQ(Request.QueryString["id"].ToString());
        }
        if (!this.Page.IsPostBack)
        {
            this.BindQQ();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Each field must keep at least one character after ClearInputString; a box holding only
        // spaces and quotes becomes "" and takes the else branch.
        if (this.ClearInputString(TextBox1.Text.ToString(), TextBox1.Text.Length) != "" && this.ClearInputString(TextBox2.Text.ToString(), TextBox2.Text.Length) != "" && this.ClearInputString(TextBox3.Text.ToString(), TextBox3.Text.Length) != "" && this.ClearInputString(TextBox4.Text.ToString(), TextBox4.Text.Length) != "")
        {
            // Only the success alert depends on InsertQQ. Response.End below runs either way, so
            // after a false result the response ends with whatever InsertQQ wrote, or with
            // nothing.
            if (this.InsertQQ())
            Response.Write("<script>alert('在线服务QQ添加成功！');location.href='Yx_QQ.aspx';</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script>alert('请填写完整所有数据！');history.back(-1);</script>");
            Response.End();
        }
    }
    //删除在QQ服务资料
    private void DelQQ(string id)
    {
        try
        {
            Exc_sql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        // The raw query string value is bound as a parameter rather than concatenated into the
        // SQL.
        string conStr = "DELETE FROM Yx_QQ WHERE Yx_ID=@Yx_ID";
        SqlCommand cmd = new SqlCommand(conStr, Exc_sql.con);
        cmd.Parameters.AddWithValue("@Yx_ID", id);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            Response.Write("删除在线服务QQ时出错！<br>" + ex.Message);
        }
    }
    //添加在QQ服务资料
    private bool InsertQQ()
    {
        string qq = TextBox1.Text.Trim().ToString();
        string yxname = TextBox2.Text.Trim().ToString();
        string yxtel = TextBox3.Text.Trim().ToString();
        // ASCII encoding turns any non-ASCII character into '?', byte 63, so such characters fail
        // the digit test below.
        System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
        byte[] byteQq = ascii.GetBytes(qq);
        byte[] byteTel = ascii.GetBytes(yxtel);
        foreach (byte convQq in byteQq)
        {

            // Bytes 48 to 57 are the digits '0' to '9'.
            if (convQq < 48 || convQq > 57)
            {
                Response.Write("<script>alert('数据类型不正确');location.href='Yx_QQ.aspx';</script>");
                TextBox1.Text = null;
                return false;
            }
            else if (qq.Length < 5 || qq.Length > 9)
            {
                TextBox1.Text = null;
                return false;
            }
        }
        // The whole name must consist of characters from U+4E00 to U+9FA5; a single Latin letter,
        // digit or space rejects it.
        bool IsZhengze = Regex.IsMatch(yxname, @"^[\u4e00-\u9fa5]+$");
        if (!IsZhengze)
        {
            TextBox2.Text = null;
            Response.Write("<script>alert('请用中文输入');location.href='Yx_QQ.aspx';</script>");
            return false;
        }

        // The phone field gets only the digit test, with no length limit.
        foreach (byte convYxTel in byteTel)
        {
            if (convYxTel < 48 || convYxTel > 57)
            {
                Response.Write("<script>alert('数据类型不正确');location.href='Yx_QQ.aspx';</script>");
                TextBox3.Text = null;
                return false;
            }
        }
        try
        {
            // As in DelQQ, a failed Open is only reported and the command is still attempted.
            Exc_sql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！" + ex.Message);
        }
        string conStr = "INSERT INTO Yx_QQ(Yx_QQ,Yx_Title,Yx_Tel,Yx_Email) VALUES(@Yx_QQ,@Yx_Title,@Yx_Tel,@Yx_Email)";
        SqlCommand cmd = new SqlCommand(conStr, Exc_sql.con);
        // The stored values come from ClearInputString on the raw boxes, not from the trimmed
        // strings checked above. The email field gets no other check.
        cmd.Parameters.AddWithValue("@Yx_QQ", this.ClearInputString(TextBox1.Text.ToString(), TextBox1.Text.Length));
        cmd.Parameters.AddWithValue("@Yx_Title", this.ClearInputString(TextBox2.Text.ToString(), TextBox2.Text.Length));
        cmd.Parameters.AddWithValue("@Yx_Tel", this.ClearInputString(TextBox3.Text.ToString(), TextBox3.Text.Length));
        cmd.Parameters.AddWithValue("@Yx_Email", this.ClearInputString(TextBox4.Text.ToString(), TextBox4.Text.Length));
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            Response.Write("添加在线服务时出错！<br>" + ex.Message);
            return false;
        }
        finally
        {
            Exc_sql.Close();
        }
        return true;
    }
    //绑定在线QQ信息
    private void BindQQ()
    {
       

        try
        {
            Exc_sql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        string conStr = "SELECT * FROM Yx_QQ";
        try
        {

            SqlDataAdapter myCommand = new SqlDataAdapter(conStr, Exc_sql.con);
            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "qq");
            GridView1.DataSource = myDataSet.Tables["qq"].DefaultView;
            GridView1.DataBind();
        }
        catch (Exception ex)
        {
            Response.Write("数据绑定在线服务QQ时出错！<br>" + ex.Message);
        }
        // Reached on both paths, because the catch above does not rethrow.
        Exc_sql.Close();
    }

    /// <summary> 
    /// 功能：过滤特殊字符 
    /// </summary> 
    /// <param name="inputstring">要过滤的字符串</param> 
    /// <param name="maxlength">要过滤的字符串的最大长度</param> 
    /// <returns>返回已经过滤过的字符串</returns> 
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();
        // 限制字符串的长度 
        // 字符串中不能包含的字符 
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            // Trimming happens first, then truncation to maxlength. Every caller passes the text's
            // own length, so the cut never shortens anything. Null or empty input skips this block
            // and returns "".
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    // Spaces, double quotes, '>' and '<' are dropped. '!' and '=' fall through to
                    // default and are kept like any other character.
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
            // Single quotes are removed after the loop. Example: " a<b 'c' " trims to "a<b 'c'",
            // the loop gives "ab'c'", and this step leaves "abc".
            retVal.Replace("'", "");
        }
        return retVal.ToString();
    }
}
