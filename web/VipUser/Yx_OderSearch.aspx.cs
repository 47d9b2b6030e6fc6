/*
 * Shows one order and its items to the member who placed it. On the first request with type=1 and
 * an id, Page_Load expands the Yx_OrderSearch template and has BindDate copy the order's fields
 * into the public strings t1 to t11. It then substitutes them into the placeholders and inserts
 * the item table built by OderShowBind. The order lookup is keyed on both the session user name
 * and the order id, so another user's order produces the no-such-order message and empty fields.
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
using DrabeTra;
public partial class VipUser_Yx_OderSearch : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    /// <summary>
    /// Filled by BindDate and read by Page_Load; they stay empty when no order matches, so the
    /// placeholders then become empty.
    /// </summary>
    public string t1 = "";
    public string t2 = "";
    public string t3 = "";
    public string t4 = "";
    public string t5 = "";
    public string t6 = "";
    public string t7 = "";
    public string t8 = "";
    public string t9 = "";
    public string t10 = "";
    public string t11 = "";
    protected void Page_Load(object sender, EventArgs e)//按号查询订单是能浏览订单的详细信息
    {
        // Nothing is written on postbacks, or when type is not 1 or id is missing.
        if (!this.Page.IsPostBack)
        {
            if (Request.QueryString["type"] == "1" && Request.QueryString["id"] != null)//判断当前的用户执行什么操作
            {
                //绑定对应的值.
                string allHtml = "";
                StringBuilder sbContent = new StringBuilder();

                DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
                allHtml = cms.GetAllTag("Yx_OrderSearch");//读取页面,用包含html标签的字符串接受

                allHtml = cms.GetUserTag(allHtml);//替换用户自定义标签
                allHtml = cms.ReplaceHtmlTag(allHtml);//替换Html标签
                allHtml = cms.GetStaticTag(allHtml);//替换前台静态标签
                //再调用一次,将前台样式里包含的静态标签也替换
                allHtml = cms.GetStaticTag(allHtml);//替换前台静态标签
                sbContent.Append(allHtml);

                // Must run before the Replace calls below, which read the t fields it sets; its
                // first argument receives the session user name.
                this.BindDate(Session["username"].ToString(), Request.QueryString["id"].ToString());
                //替换界面上的样式标签
                sbContent.Replace("{$Hope_SiteUserOrderID$}", Server.HtmlEncode(t1));//该用户的订单号
                sbContent.Replace("{$Hope_SiteUserOrderIDTime$}", Server.HtmlEncode(t2));//订单产生的时间
                sbContent.Replace("{$Hope_SiteUser$}", Server.HtmlEncode(t3));//产生该订单的用户
                sbContent.Replace("{$Hope_SiteProSHR$}", Server.HtmlEncode(t6));// 收货人
                sbContent.Replace("{$Hope_SiteProShrEmail$}", Server.HtmlEncode(t4));//收货人的邮箱
                sbContent.Replace("{$Hope_SiteProShrTel$}", Server.HtmlEncode(t5));//收货人的电话

                sbContent.Replace("{$Hope_SiteProAddr$}", Server.HtmlEncode(t7));// 收货人的地址
                sbContent.Replace("{$Hope_SiteProCode$}", Server.HtmlEncode(t8));// 收货人地区的邮政编码
                sbContent.Replace("{$Hope_SiteProVoit$}", Server.HtmlEncode(t9));

                // t10 holds the total already formatted by BindDate and is inserted as is.
                sbContent.Replace("{$Hope_SiteProMany$}", t10);


                sbContent.Replace("{$Hope_SiteOrderPro$}", OderShowBind(Request.QueryString["id"].ToString()));//显示订单下的商品.


                sbContent.Replace("{$Hope_Skin$}", cms.SitSkinName());

                Response.Write(sbContent.ToString());
            }
        }
    }
    //绑定几个操作的界面
    private void BindDate(string id, string orderId)//按当前用户合订单号来对订单进行查询
    {
        // A failed Open only writes an error line; execution continues to the query.
        try
        {
            Exc_sql.Open();

        }
        catch (Exception ex)
        {
            Response.Write("打开数据库是出错！" + ex.Message);
        }

        SqlDataReader sqlReader = null;
        string cmdText;
        // Matching on both YX_OrderUser and YX_OrderFormID limits the result to the caller's own
        // order.
        cmdText = "Select * From YX_OrderForm where YX_OrderUser=@YX_OrderUser and YX_OrderFormID=@YX_OrderFormID";
        SqlCommand sqlCmd = new SqlCommand(cmdText, Exc_sql.con);
        sqlCmd.Parameters.AddWithValue("@YX_OrderUser", id);
        sqlCmd.Parameters.AddWithValue("@YX_OrderFormID", orderId);
        sqlReader = sqlCmd.ExecuteReader();

        try
        {
            if (sqlReader.Read())
            {
                t1 = sqlReader["YX_OrderFormID"].ToString();//该用户的订单号
                t2 = sqlReader["YX_OrderDate"].ToString();//订单产生的时间
                t3 = sqlReader["YX_OrderUser"].ToString();//产生该订单的用户

                t4 = sqlReader["YX_RGoodsEmail"].ToString();//收货人的邮箱
                t5 = sqlReader["YX_RGoodsTel"].ToString();//收货人的电话
                t6 = sqlReader["YX_RGoodsUser"].ToString();// 收货人
                t7 = sqlReader["YX_RGoodsAddr"].ToString();// 收货人的地址
                t8 = sqlReader["YX_RGoodsCode"].ToString();// 收货人地区的邮政编码
                t9 = sqlReader["YX_RGoodsFY"].ToString();//送货方式
                // Totals are formatted to two decimals, so 12.5 becomes 12.50.
                t10 = Convert.ToDouble(sqlReader["YX_SumPrice"]).ToString("0.00");
                t11 = Convert.ToDouble(sqlReader["YX_SumWB"]).ToString("0.00");
            }
            else
            {
                // When no row matches, a message is shown and t1 to t11 keep their empty values.
                DrabeTra.DrabeTra_fc.Show_Msg("无此订单号，可能以被删除");
            }
        }
        catch (Exception ex)
        {
            Response.Write("查询具体的订单信息(按照订单号)数据读取时出错！"+ex.Message);
        }
        finally
        {
            // The reader and connection are closed here even when reading a field throws.
            sqlReader.Close();
            Exc_sql.Close();
        }
        
    }
    /// <summary>
    /// Returns the header row, one row per YX_Shoping line of the order, and the closing tag. If
    /// the query fails, the error is written to the response and the header-only table is still
    /// returned.
    /// </summary>
    protected string OderShowBind(string orderId)//绑定订单的商品信息
    {
        string tempStr="";
        string strDemo = "<table width='100%'> <tr><td height='25' align='center' bgcolor='#6699FF'><span style='color:#ffffff'>商品编码</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>商品名称</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>订购数量</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>市场单价</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>商城单价</span></td></tr>";

        try
        {
            Exc_sql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！"+ex.Message);
        }
        //创建获取该订单号下面的商品的语句
        string cmd="SELECT * FROM YX_Shoping WHERE YX_OrderID=@YX_OrderID";

        try
        {
            SqlCommand cmdDemo = new SqlCommand(cmd, Exc_sql.con);
            cmdDemo.Parameters.AddWithValue("@YX_OrderID", orderId);
            // CommandBehavior.CloseConnection ties the connection to the reader; the finally block
            // closes Exc_sql in either case.
            SqlDataReader myReader = cmdDemo.ExecuteReader(CommandBehavior.CloseConnection);

            while (myReader.Read())
            {
                tempStr += "<tr bg><td height='25' align='center' bgcolor='#D9E6FF'>" + myReader["YX_ProBianMa"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + Server.HtmlEncode(myReader["YX_ProName"].ToString()) + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + myReader["YX_OrderProNum"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + myReader["YX_Price"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + myReader["YX_ShopPrice"].ToString() + "</td></tr>";
            }
        }
        catch (Exception ex)
        {
            Response.Write("查询具体的订单信息(按照订单号）数据绑定购物信息时出错！<br>" + ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
        strDemo += tempStr;
        strDemo += "</table>";
        return strDemo;
    }
}
