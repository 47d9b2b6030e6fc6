/*
 * Prepares the fields of an outgoing payment request and signs them. It reads the merchant number
 * and key from YX_Onlinepayment, choosing the row by falg, and takes the amount from the stored
 * order or from the request. It builds a return URL to Receive.aspx that carries falg, and makes
 * an order number when none is posted. It then hashes amount, currency, order number, merchant
 * number, URL and key into v_md5info. The remaining receiver, orderer and remark fields are copied
 * from the request into protected fields for the page.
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
public partial class Send : System.Web.UI.Page
{
  protected string v_amount;
  protected string v_moneytype;

  protected string v_md5info;

  protected string v_mid;
  protected string v_url;

  protected string v_oid;

  protected string v_rcvname;
  protected string v_rcvaddr;
  protected string v_rcvtel;
  protected string v_rcvpost;
  protected string v_rcvemail;
  protected string v_rcvmobile;

  protected string v_ordername;
  protected string v_orderaddr;
  protected string v_ordertel;
  protected string v_orderpost;
  protected string v_orderemail;
  protected string v_ordermobile;

  protected string remark1;
  protected string remark2;

  YX_sql Exsql = new YX_sql();

  protected string falg;//判断是从那个点击跳转过来的
  protected string userid;
  void Page_Load(object sender, EventArgs e)
  {
      string yx_key = "";//交易密钥
      string yx_user = "";//商户号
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
      // For "user", the owner and the total (YX_SumPrice plus yx_dgoodsprice) both come from the
      // YX_OrderForm row whose YX_ID is the numeric v_oid.
      if (falg == "user")//是预订的是选择网银支付，这样可以得到yx_userid对应的网银支付商店预订了产品才可以查到网银支付信息的商户号
      {
          System.Data.SqlClient.SqlCommand userCmd = new System.Data.SqlClient.SqlCommand("Select YX_userid from YX_OrderForm where YX_ID=" + Convert.ToInt32(Request["v_oid"]) + "", Exsql.con);
          int userid = Convert.ToInt32(userCmd.ExecuteScalar());
          System.Data.SqlClient.SqlCommand moneyCmd = new System.Data.SqlClient.SqlCommand("Select YX_SumPrice+yx_dgoodsprice from YX_OrderForm where YX_ID=" + Convert.ToInt32(Request["v_oid"]) + "", Exsql.con);
          // The value goes through double before string, so a stored 100.00 becomes "100" and
          // 12.50 becomes "12.5", formatted with the current culture.
          v_amount = Convert.ToString(Convert.ToDouble(moneyCmd.ExecuteScalar()));
          c = "Select * from YX_Onlinepayment where YX_userid="+userid;
      }
      else if (falg == "rui")
      {
          c = "SELECT * FROM YX_Onlinepayment where YX_ID=2";
      }
      else
      {
          c = "SELECT * FROM YX_Onlinepayment where YX_ID=2"; //当在客户点了购物车后再登录数据库中有保存的管理员与客户的 YX_userid，需要查找到后才能找到网上支付时设置的商户号和交易密钥
          // This branch looks the order up by YX_OrderFormID using the raw v_oid string; when no
          // row is found, v_amount stays null until the fallback below.
          object money = YX_sql.Scalar("Select YX_SumPrice from YX_OrderForm where YX_OrderFormID=@p0", Request["v_oid"]);
          if (money != null)
          {
              v_amount = Convert.ToString(Convert.ToDouble(money));//购物车订单的金额取自保存的订单
          }
      }
      SqlDataReader dr = null;
      System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(c, Exsql.con);
      try
      {
          dr = cmd.ExecuteReader();
          if (dr.Read())
          {
              // Column 2 of the first matching row is the key and column 3 the merchant number;
              // with no row, both keep their initial values.
              yx_key = dr[2].ToString();//交易密钥
              yx_user = dr[3].ToString();//商户号
          }
      }
      catch (Exception ex)
      {
          // The failing query text is appended to the message.
          Response.Write("查询用户网银信息时出错！" + ex.Message+"_"+c);
      }
      if (dr != null)
      {
          dr.Close();//关闭SqlDataReader对象
      }
      Exsql.Close();


      SolsaLio_DB chkurl = new SolsaLio_DB();
      // The path is appended with no separator, so the base returned here must already end with a
      // slash.
      string Yx_URL = chkurl.System_Http();
      v_mid = yx_user;
      if (falg == "user")
      {
          // For "user", the userid query value carries the order number, not a user id.
          v_url =Yx_URL+"payonline/chinabank/Receive.aspx?falg=user&userid=" + System.Web.HttpContext.Current.Request["v_oid"] + "";
      }
      else if (falg == "rui")
      {
          v_url =Yx_URL+"payonline/chinabank/Receive.aspx?falg=rui&userid=" + System.Web.HttpContext.Current.Request["userid"] + "";
          // "rui" requests always sign the amount posted by the caller.
          v_amount = Request["v_amount"];
      }
      else
      {
          v_url =Yx_URL+"payonline/chinabank/Receive.aspx?userid=" + System.Web.HttpContext.Current.Request["userid"] + "";
          // An amount found in the stored order wins; the posted v_amount is used only when the
          // lookup returned nothing.
          v_amount = v_amount ?? Request["v_amount"];
      }

      string key = yx_key;
      v_oid = Request["v_oid"];
      // The generated number is eight date digits, the merchant number and six time digits;
      // merchant "1001" at 14:05:09 ends in "1001140509".
      if (v_oid == null || v_oid.Equals(""))
      {
          DateTime currentTime = new DateTime();
          currentTime = DateTime.Now;
          // The invariant format info keeps the digits in Gregorian, culture-independent form.
          string strDate = currentTime.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
          string strTime = currentTime.ToString("HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
          v_oid = strDate + v_mid + strTime;
      }//订单号

      // The currency is fixed here and is part of the signed text.
      v_moneytype = "CNY";
      // Signing order here is amount, currency, order, merchant, URL, key; because v_url is
      // included, any change to the return address changes v_md5info.
      string v_md5text = v_amount + v_moneytype + v_oid + v_mid + v_url + key;
      v_md5info = MD5Util.getMD5(v_md5text);
      // These contact fields are copied as posted and are not part of the signature.
      v_rcvname = Request["v_rcvname"];
      v_rcvaddr = Request["v_rcvaddr"];
      v_rcvtel = Request["v_rcvtel"];
      v_rcvpost = Request["v_rcvpost"];
      v_rcvemail = Request["v_rcvemail"];
      v_rcvmobile = Request["v_rcvmobile"];

      v_ordername = Request["v_ordername"];
      v_orderaddr = Request["v_orderaddr"];
      v_ordertel = Request["v_ordertel"];
      v_orderpost = Request["v_orderpost"];
      v_orderemail = Request["v_orderemail"];
      v_ordermobile = Request["v_ordermobile"];

      remark1 = Request["remark1"];//备注字段1
      remark2 = Request["remark2"];//备注字段2
  }
}
