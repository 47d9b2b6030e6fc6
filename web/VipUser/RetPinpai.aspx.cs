using DrabeTra;
using RALTAFEN.ProductPages;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Web;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class VipUser_RetPinpai : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
 

        Exsql.Open();
        if (Request["state"] != null)
        {
            string strtt = Request["state"].ToString();
            // fill ends the response, so when "state" is present the "id" branch below never runs.
            fill(strtt);

        }
        if (Request["id"] != null)
        {

            string id = Request["id"].ToString();
            // Convert.ToInt32 throws on a non-numeric id, so only an integer reaches this SQL
            // text. The inner select returns the same row's id, so the outer query reads that
            // row's YX_parentpath.
            string stre = "select YX_parentpath from YX_productclass where YX_id=(select yx_id from yx_productclass where yx_id=" + Convert.ToInt32(id) + ")";
            SqlDataAdapter d = new SqlDataAdapter(stre, Exsql.con);
            //读出数据
            DataSet ds = new DataSet("PinPai");
            d.Fill(ds);
            // WriteXml uses the DataSet name as the root element, so the output is rooted at
            // <PinPai>.
            XmlTextWriter writer = new XmlTextWriter(Response.OutputStream, System.Text.Encoding.GetEncoding("utf-8"));//创建一个空白的XML文档，用输出流先创建一个txtwriter
            //设置它的格式
            writer.Formatting = System.Xml.Formatting.Indented;
            writer.Indentation = 4;//Indentation：获取或设置一个值，该值指示每个级别缩进的字符数。 默认为 2。
            writer.IndentChar = ' ';//指定要用于缩进的字符。
            ds.WriteXml(writer);
            writer.Flush();
            // Closed before Response.End because End stops the page from running any further.
            Exsql.Close();
            Response.End();
            writer.Close();
        }
        Exsql.Close();
    }

    public void fill(string str)
    {
        // Column "b" holds the id of the row's first child class, or null when it has none.
        string strsql = "select b.*,(select top 1 yx_id from yx_productclass as a where yx_parentid=b.yx_id) as b from yx_productclass as b where b.yx_parentid= @parentid  order by yx_orderid";
        SqlDataAdapter da = new SqlDataAdapter(strsql, Exsql.con);
        da.SelectCommand.Parameters.AddWithValue("@parentid", str);
        DataSet ds = new DataSet("PinPai");
        da.Fill(ds);
        XmlTextWriter writer = new XmlTextWriter(Response.OutputStream, System.Text.Encoding.GetEncoding("utf-8"));//创建一个空白的XML文档，用输出流先创建一个txtwriter
        //设置它的格式
        writer.Formatting = System.Xml.Formatting.Indented;
        writer.Indentation = 4;//Indentation：获取或设置一个值，该值指示每个级别缩进的字符数。 默认为 2。
        writer.IndentChar = ' ';//指定要用于缩进的字符。
        ds.WriteXml(writer);
        writer.Flush();
        Exsql.Close();
        Response.End();
        writer.Close();
    }
}
