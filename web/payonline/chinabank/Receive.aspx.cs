/*
 * Handles the return from the payment gateway, since Send.aspx puts this page's address in v_url.
 * It repeats the notification check: it picks the key row by falg, rebuilds the digest text from
 * the posted order number, status, amount and currency plus that key, and verifies it against
 * v_md5str. Instead of writing to the response, it records "ok" or "error" in status_msg for the
 * page. On "ok" it updates the status in the table that matches falg.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using cn.com.chinabank.CBSecurity;
using System.Data.SqlClient;
using DrabeTra;
public partial class Receive : System.Web.UI.Page
{
  YX_sql Exsql = new YX_sql();
  protected string v_oid;
  protected string v_pstatus;
  protected string v_pstring;
  protected string v_pmode;
  protected string v_md5info;

  protected string v_amount;
  protected string v_moneytype;

  protected string remark1;
  protected string remark2;
  protected string v_md5str;

  /// <summary>
  /// Stays null until the digest check runs, then holds "ok" or "error".
  /// </summary>
  protected string status_msg;
  protected string falg;
  protected string userid;
  /// <summary>
  /// Holds the text of whichever status update ran last in this request.
  /// </summary>
  public string sql = "";
  void Page_Load(object sender, System.EventArgs e)
  {
      string yx_key = "";
      try
      {
          Exsql.Open();
      }
      catch (Exception ex)
      {
          Response.Write("数据库连接失败！" + ex.Message);
      }


      string c = "";
      falg = System.Web.HttpContext.Current.Request["falg"];
      // Only falg "user" reads a per-user key row; "rui" and other values share the row with
      // YX_ID=2.
      if (falg == "rui")
      {
          c = "SELECT * FROM YX_Onlinepayment where YX_ID=2";
      }
      else if (falg == "user")
      {
          System.Data.SqlClient.SqlCommand cmduser = new System.Data.SqlClient.SqlCommand("Select YX_userid from YX_OrderForm where YX_ID=" + Convert.ToInt32(Request["v_oid"]) + "", Exsql.con);
          // This local shadows the userid field, which is never assigned on this page.
          int userid = Convert.ToInt32(cmduser.ExecuteScalar());
          c = "SELECT * FROM YX_Onlinepayment where YX_userid=" + userid + "";
      }
      else
      {
          c = "SELECT * FROM YX_Onlinepayment where YX_ID=2"; //当在客户点了购物车后再登录数据库中有保存的管理员与客户的 YX_userid，需要查找到后才能找到网上支付时设置的商户号和交易密钥
      }
      SqlDataReader dr = null;
      System.Data.SqlClient.SqlCommand cmd2 = new System.Data.SqlClient.SqlCommand(c, Exsql.con);
      try
      {
          dr = cmd2.ExecuteReader();
          if (dr.Read())
          {
              // Column 2 of the first matching row is taken as the key; column 3 is read here but
              // not kept.
              yx_key = dr[2].ToString();//交易密钥
              dr[3].ToString();
          }
      }
      catch (Exception ex)
      {
          Response.Write("查询用户网银信息时出错！" + ex.Message);
      }
      if (dr != null)
      {
          dr.Close();//关闭SqlDataReader对象
      }
      // The connection is released before verification; the updates below use the static
      // YX_sql.Exec instead of Exsql.
      Exsql.Close();
      string key = yx_key;
      v_oid = Request["v_oid"];//订单号
      v_pstatus = Request["v_pstatus"];//支付标志
      v_pstring = Request["v_pstring"];//支付标志的详细说明
      v_pmode = Request["v_pmode"];
      v_md5str = Request["v_md5str"];
      v_amount = Request["v_amount"];
      v_moneytype = Request["v_moneytype"];
      remark1 = Request["remark1"];
      remark2 = Request["remark2"];
      string v_md5text;
      bool md5valid;
      // Posted fields are joined with no separator before the key, so any change in their order
      // breaks verification.
      v_md5text = v_oid + v_pstatus + v_amount + v_moneytype + key;
      md5valid = MD5Util.verifyMD5(v_md5text, v_md5str);//判断md5值是否正确
      if (md5valid)
      {
          status_msg = "ok";

          if (falg == "user")
          {
              // Status "20" sets YX_OrderStart to 2; other statuses leave user orders as they
              // were.
              if (v_pstatus.Equals("20"))
              {
                  YX_sql.Exec("update YX_OrderForm set YX_OrderStart=2 where yx_id=@p0", v_oid);
              }
          }
          else if (falg == "rui")
          {
              // For yx_rui and yx_worth, status 20 or 30 is copied into yx_start as is.
              if (v_pstatus.Equals("20"))
              {
                  sql = "update yx_rui set yx_start=20 where yx_orderid=@p0";
                  YX_sql.Exec(sql, v_oid);
              }
              else if (v_pstatus.Equals("30"))
              {
                  sql = "update yx_rui set yx_start=30 where yx_orderid=@p0";
                  YX_sql.Exec(sql, v_oid);
              }
          }
          else
          {
              if (v_pstatus.Equals("20"))
              {
                  sql = "update yx_worth set yx_start=20 where yx_orderid=@p0";
                  YX_sql.Exec(sql, v_oid);
              }
              else if (v_pstatus.Equals("30"))
              {
                  sql = "update yx_worth set yx_start=30 where yx_orderid=@p0";
                  YX_sql.Exec(sql, v_oid);
              }
          }
      }
      else
      {
          // Nothing is updated on mismatch.
          status_msg = "error";
      }
  }
}
