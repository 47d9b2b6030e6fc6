/*
 * Lists the logged-in member's favourite products as an HTML table inside the Yx_VipCollection
 * template. CollectionBind joins YX_Product to YX_Collection on the product id, keeps rows whose
 * YX_CollUser is Session["username"], and orders them newest first. Each row shows code, a name
 * link to ShowProduct.aspx, price, date and a delete link to DelColl.aspx. Any errors are written
 * to the response, and the table is still closed and returned.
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

public partial class VipUser_Yx_VipCollection : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            string str = "";
            System.Text.StringBuilder str_temp2 = new System.Text.StringBuilder();  //创建一个StringBuilder对象
            DrabeTra_CMS mylab = new DrabeTra_CMS();
            str = mylab.GetAllTag("Yx_VipCollection");
            str = mylab.GetUserTag(str);
            str = mylab.ReplaceHtmlTag(str);   //将固定标签替换
            str = mylab.GetStaticTag(str);
            str = mylab.GetStaticTag(str);
            str_temp2.Append(str);
            str_temp2.Replace("{$Hope_Skin$}", mylab.SitSkinName());
            // CollectionBind runs here, before the template is written at the end of Page_Load, so
            // any error text it writes appears ahead of the page markup.
            str_temp2.Replace("{$Hope_UserVipCollection$}", CollectionBind());
            str = mylab.ReplaceHtmlTag(str); //将固定标签替换

            Response.Write(str_temp2.ToString());
        }
    }
    protected string CollectionBind()
    {
        System.Text.StringBuilder mystr_sql = new System.Text.StringBuilder();
        string mystr_tem = "";
        // The header declares five columns (code, name, price, time, delete), and each data row
        // below emits five cells to match.
        mystr_sql.Append("  <table width='100%' border='0' cellspacing='1' cellpadding='1' >"
                         + "<tr height='25px' bgcolor='#E7E7E7'>\r\n       <td align='Center'>商品编码</td>\r\n       <td align='enter'>商品名称</td>\r\n       <td align='center'>市场价格(￥)</td>\r\n       <td align='center'>收藏时间</td>\r\n       <td align='center'>删除</td>\r\n       </tr>");//用于拼凑表格代码
        //打开数据库
        try
        {
            // On failure the message is written and the query below then fails inside its own try,
            // which adds a second message. The header-only table is still returned.
            Exsql.Open();
        }
        catch (System.Exception ee)
        {
            Response.Write("数据库连接失败！<br>" + ee.Message);
        }
        string strSQL = "SELECT YX_Product.YX_BMa,YX_Product.YX_ProductName,YX_Product.YX_ProCon,YX_Product.YX_ProPrice,YX_Collection.YX_CollTime,YX_Collection.YX_ID,YX_Collection.YX_CollID FROM YX_Product,YX_Collection  WHERE YX_Product.YX_ID=YX_Collection.YX_CollID AND YX_Collection.YX_CollUser=@YX_CollUser ORDER BY YX_CollTime DESC";
        try
        {
            SqlCommand myCommand = new SqlCommand(strSQL, Exsql.con);
            // With no username in session, ToString throws inside the try. The catch writes the
            // error and the result is an empty table.
            myCommand.Parameters.AddWithValue("@YX_CollUser", Session["username"].ToString());
            SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            //检索数据，用于绑定
            while (myReader.Read())
            {
                mystr_tem = mystr_tem + "<tr height='25px' bgcolor='#F5F5F5' onMouseOver=this.style.backgroundColor='#EDEBEF' onMouseOut=this.style.backgroundColor='#F6F6F6' style=background-color:'#F6F6F6';height:'25px';cursor:'hand'>";
                mystr_tem = mystr_tem + "<td align='center'  style='width:15%' >" + myReader["YX_BMa"].ToString() + "</td>";
                mystr_tem = mystr_tem + "<td align='center' style='width:40%'>";

                // The view link uses YX_CollID (the product id the join matches on). The delete
                // link below uses YX_Collection.YX_ID, the favourite row's own key.
                mystr_tem = mystr_tem + "<a href='../ShowProduct.aspx?YX_MID=" + myReader["YX_CollID"] + "' target='_blank'>" + myReader["YX_ProductName"].ToString() + "</a>";

                mystr_tem = mystr_tem + "</td>";
                mystr_tem = mystr_tem + "<td align='center'>" + myReader["YX_ProPrice"].ToString() + "</td>";
                // Only the date part is kept, so a favourite saved in the afternoon still shows as
                // yyyy-MM-dd.
                mystr_tem = mystr_tem + " <td align='center style='width:20%'>" + Convert.ToDateTime(myReader["YX_CollTime"]).ToString("yyyy-MM-dd") + "</td>";
                mystr_tem = mystr_tem + " <td align='center'> <a href='DelColl.aspx?id=" + myReader["Yx_ID"].ToString() + "'>删除</a></td> </tr>";
            }

        }
        catch (Exception ee)
        {
            Response.Write("查询收藏产品信息时出错！<br>" + ee.Message);
        }
        // Runs after the try/catch whether or not the query succeeded, releasing the connection
        // the reader used.
        Exsql.Close();
        // Rows collect in a plain string and are wrapped afterward, so the header and closing tag
        // surround them even with zero rows.
        mystr_sql.Append(mystr_tem);
        mystr_sql.Append("</table>");
        return mystr_sql.ToString();
    }
}
