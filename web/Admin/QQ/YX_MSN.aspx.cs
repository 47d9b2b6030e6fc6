/*
 * Admin page that lists, adds and deletes rows of the YX_MSN table. A first, non-postback request
 * carrying an id deletes that row through del and stops there. Without an id, it fills GridView1
 * via bind. Button1_Click inserts the three text boxes as a new row, but only after RetNum reports
 * fewer than four existing rows. The helpers share the Exsql connection, each opening it on entry
 * and closing it in a finally block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_QQ_YX_MSN : System.Web.UI.Page
{
    /// <summary>
    /// Shared by bind, RetNum and del, which each open it on entry and close it when done.
    /// </summary>
    private YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string id = Request["id"];
            if (id != null)
            {
                // Only an id that passes RteNum reaches Convert.ToInt16; any other value gets the
                // error message without touching the database.
                if (DrabeTra_fc.RteNum(id))
                {
                    // del returns 1 when YX_Del completes and -1 when it throws, so the message
                    // shown depends only on whether an exception occurred.
                    if (this.del(Convert.ToInt16(id)) > 0)
                    {
                        DrabeTra_fc.Show_Msg("操作成功", "YX_MSN.aspx");
                        return;

                    }
                    else
                    {
                        DrabeTra_fc.Show_Msg("操作有误");
                        return;
                    }
                }
                else
                {
                    DrabeTra_fc.Show_Msg("操作有误");
                    return;
                }

            }

           // Reached only on a first request that carries no id.
           this.bind();

        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // RetNum returns 1 only below four rows. At four or more, or if counting throws, it
        // returns -1 and the else branch shows the limit message. Example: three rows give 1 and
        // the insert runs; four rows give -1 and nothing is inserted.
        if (RetNum() > 0)
        {
            try
            {
                YX_sql logsql = new YX_sql();
                logsql.Open();
                string UID = TextBox1.Text;
                string Uname = TextBox2.Text;
                string exc = TextBox3.Text;

                string strSql = "insert into YX_MSN (YX_MSNID,YX_Name,YX_Exc) values (@YX_MSNID,@YX_Name,@YX_Exc)";

                SqlCommand myCommand = new SqlCommand(strSql, logsql.con);
                // Each value is sent as a VarChar parameter of size 50 rather than spliced into
                // the SQL text.
                myCommand.Parameters.Add(new SqlParameter("@YX_MSNID", SqlDbType.VarChar, 50));
                myCommand.Parameters.Add(new SqlParameter("@YX_Name", SqlDbType.VarChar, 50));
                myCommand.Parameters.Add(new SqlParameter("@YX_Exc", SqlDbType.VarChar, 50));
                myCommand.Parameters[0].Value = UID;
                myCommand.Parameters[1].Value = Uname;
                myCommand.Parameters[2].Value = exc;

                myCommand.ExecuteNonQuery();

                DrabeTra_fc.Show_Msg("操作成功", "YX_MSN.aspx");

            }
            catch (Exception err)
            {
                // Any failure in opening, building or executing the command is written into the
                // response instead of being rethrown.
                Response.Write(err.Message);
            }
            finally
            {
                this.Exsql.Close();
            }
        }
        else
        {
                    DrabeTra_fc.Show_Msg("MSN的数目已经大于4个了");

            }
    }

    private void bind()
    {
        try
        {
            this.Exsql.Open();

        }
        catch (Exception err)
        {
            // A failed Open is only reported; execution still goes on to the query below.
            Response.Write("数据库连接失败！<br>" + err.Message);
        }
        string strSql = "SELECT * FROM YX_MSN";
        try
        {
            SqlDataAdapter MyCommand = new SqlDataAdapter(strSql, this.Exsql.con);
            DataSet myDataSet = new DataSet();
            MyCommand.Fill(myDataSet, "MSN");
            GridView1.DataSource = myDataSet.Tables["MSN"].DefaultView;
            GridView1.DataBind();
        }
        catch (Exception err)
        {
            Response.Write("数据绑定在贸易通时出错！<br>" + err.Message);
        }
        finally
        {
            this.Exsql.Close();
        }
    }

    /// <summary>
    /// Returns 1 while YX_MSN holds fewer than four rows, and -1 at four or more or when the count
    /// throws, so a counting error also blocks inserts.
    /// </summary>
    private int RetNum()
    {
        this.Exsql.Open();
        try
        {
            string cmd = "select count(*) from YX_MSN";
            if (Convert.ToInt16(SolsaLio_DB.Retint(cmd)) >= 4)
            {
                return -1;
            }
            else
            {
                return 1;
            }

        }
        catch (Exception)
        {

            return -1;
        }
        finally
        {
            this.Exsql.Close();
        }
    }

    /// <summary>
    /// Returns 1 if YX_Del on YX_MSN finishes and -1 if it throws; the exception itself is
    /// discarded.
    /// </summary>
    private int del(int id)
    {
        this.Exsql.Open();
        SolsaLio_DB del = new SolsaLio_DB();
        try
        {
            del.YX_Del("YX_MSN", id);
            return 1;
        }
        catch (Exception)
        {

            return -1;
        }
        finally
        {
            this.Exsql.Close();
        }
    }
}
