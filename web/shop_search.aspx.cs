/*
 * Renders shop search results by writing an HTML fragment straight to the response, and only on a
 * non-postback request. Page_Load picks a path from the request: a type value lists the shops of
 * one product class, a keyword with keywordtype 1 and an empty address matches shop names, and an
 * empty keyword with keywordtype 1 plus shoptype and address matches class name and owner address.
 * Each path passes SQL to one of the two getProductClassList overloads. Each overload runs a total
 * count, fills a DataSet with shop rows, and builds the same sidebar and result table, issuing one
 * product-count query per listed shop.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;


public partial class ViewProductClassInfo : System.Web.UI.Page
{
    /// <summary>
    /// Runs the scalar count queries in both overloads, while the row queries take their connection
    /// from a fresh YX_sql created inside each overload.
    /// </summary>
    private YX_sql Exsql = new YX_sql();
    /// <summary>
    /// 搜索店铺
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // On a postback nothing is written, so results only appear on the first request to the
        // page.
        if (!IsPostBack)
        {
            // Any type value, even an empty one, takes the class-listing path; only requests
            // without type reach the keyword and area searches.
            if (Request.QueryString["type"] == null)
            {
                ///在這裏實現三種搜索，第一只是輸入關鍵字的
                string _seek = "";
                // Request[...] searches query string, form, cookies and server variables, so
                // keyword can arrive by GET or POST.
                if (Request["keyword"] != null)
                {
                    _seek = Request["keyword"].ToString();
                }
                // Requires address to be present but empty: with keyword=abc, keywordtype=1 and no
                // address parameter, Request["address"] is null, this test fails, the two tests
                // below fail as well, and the page writes nothing.
                if (_seek != ""  && Request["keywordtype"] == "1" && Request["address"]=="")
                { 
                // Single quotes are doubled before the keyword is spliced into the LIKE pattern,
                // so O'Neil becomes like '%O''Neil%'; a % or _ typed by the user still acts as a
                // LIKE wildcard.
                string sqlSeek = "select yx_shop.yx_shopuserid, yx_shop.yx_shopName,yx_shop.yx_shopLogo,yx_shop.yx_Createshoptime,yx_userinfo.yx_user  from yx_shop inner join yx_productClass on yx_shopclass=yx_productClass.yx_id inner join yx_userinfo on yx_shop.yx_shopuserid=yx_userinfo.yx_userid where yx_shop.yx_shopName like '%" + _seek.Replace("'", "''") + "%'";
                // Wrapping the search as a derived table makes the total use exactly the same
                // joins and filter as the listed rows.
                string sqlConut="select count(*) from (" + sqlSeek + ") as t";
                // No extra arguments follow, so the overload binds no @p parameters, which matches
                // this SQL having no placeholders.
                Response.Write(getProductClassList(sqlConut, sqlSeek));
                return;  
                 }
               // A keyword with any keywordtype other than 1, including a missing keywordtype,
               // sends the visitor back to the search page.
               if (_seek != "" && Request["keywordtype"] != "1")
                 {
                     Response.Write("<script language='javascript'>alert(\"暂未开通,请修改查询条件\")</script>");
                     // Redirect with a single argument ends the response, so the return after it
                     // is not reached.
                     Response.Redirect("shop_search.aspx");
                     return;
                 }
               /// 選地區的時候
               if (_seek == "" && Request["keywordtype"] == "1" && Request["shoptype"] != "" && Request["address"] != "")
               {

                   // @p0 is compared with the product class name and @p1 with the owner's stored
                   // address, both by exact equality rather than LIKE.
                   string sqlSeek = "select yx_shop.yx_shopuserid, yx_shop.yx_shopName,yx_shop.yx_shopLogo,yx_shop.yx_Createshoptime,yx_userinfo.yx_user,yx_productClass.yx_ClassName,yx_userinfo.yx_user,yx_userinfo.yx_UserAddr  from yx_shop inner join yx_productClass on yx_shopclass=yx_productClass.yx_id inner join yx_userinfo on yx_shop.yx_shopuserid=yx_userinfo.yx_userid where yx_ClassName=@p0 and yx_userinfo.yx_UserAddr=@p1";
                   // The count repeats the same joins and where clause, so its total matches the
                   // rows listed.
                   string sqlConut = "select count(*) from yx_shop inner join yx_productClass on yx_shopclass=yx_productClass.yx_id inner join yx_userinfo on yx_shop.yx_shopuserid=yx_userinfo.yx_userid where yx_ClassName=@p0 and yx_userinfo.yx_UserAddr=@p1";
                   // Arguments are positional: shoptype=books and address=Shanghai bind
                   // @p0='books' and @p1='Shanghai' in both the count and the row query.
                   Response.Write(getProductClassList(sqlConut, sqlSeek, Request["shoptype"] ?? "", Request["address"] ?? ""));
                   return;
               }
            }
            else
            {
                // Convert.ToInt32 throws FormatException for an empty or non-numeric value such as
                // type=abc; type=5 lists the shops whose yx_shopclass is 5.
                Response.Write(getProductClassList(Convert.ToInt32(Request.QueryString["type"])));
            }
        }
    }
    /// <summary>
    /// Renders results for one product class id; because id is an int, the text spliced into the
    /// SQL holds only digits and an optional minus sign.
    /// </summary>
    protected string getProductClassList(int id)
    {
        string __sqlSeek = "";
        string __sqlConut = "";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        System.Data.SqlClient.SqlDataAdapter Dsda;
        DataSet ds = new DataSet();
        // The subquery yields id itself when a yx_productClass row with that id exists and no row
        // otherwise, making the comparison NULL and the count 0. This total counts yx_shop rows
        // alone, while the listing also needs matching yx_productClass and yx_userinfo rows, so
        // the shown total and the listed rows can differ.
        string sql = "select count(yx_shopName)as conutName from yx_shop where yx_shopClass=(select yx_id from yx_productClass where yx_id=" + id + ")";
        int count1 = Exsql.YX_Execint(sql);
        YX_sql _obj = new YX_sql();
        __sqlSeek += "select yx_shop.yx_shopuserid, yx_shop.yx_shopName,yx_shop.yx_shopLogo,yx_shop.yx_Createshoptime,yx_userinfo.yx_user  from yx_shop inner join yx_productClass on yx_shopclass=yx_productClass.yx_id inner join yx_userinfo on yx_shop.yx_shopuserid=yx_userinfo.yx_userid where yx_shopclass=" + id;
        // SqlDataAdapter.Fill opens the connection if it is closed and closes it again afterwards,
        // so the fresh YX_sql connection needs no explicit open here.
        Dsda = new System.Data.SqlClient.SqlDataAdapter(__sqlSeek, _obj.con);//查出所有的
        Dsda.Fill(ds);    
         
        // Outer layout: a 188-pixel sidebar holding the filter form and category header, a spacer
        // cell, then the results column that the rows below fill.
        sb.Append("<table cellpadding='0' cellspacing='0' width='930' align='center' >");
        sb.Append("<tr><td width='188' valign='top'><table cellpadding='0' cellspacing='0' width=''>");
        sb.Append("<tr><td bgcolor='#ECF6FC' width='188' align='left' height='23' colspan='2' ><font color='#2F78B4'><b>店铺筛选 </b></font></td></tr>");
        sb.Append("<TR><TD align='center ' bgcolor='#F4F9FF'><div align='center'>所在地:</div></TD><td ><div style='padding-left:10px; background-color:#F4F9FF;'>");
        sb.Append("<select name='filteraddr' id='filteraddr'>\r\n      <option value='' selected>所有城市</option>\r\n      <option value='北京'>北京</option>\r\n      <option value='上海'>上海</option>\r\n      <option value='广州'>广州</option>\r\n      <option value='杭州'>杭州</option>\r\n      <option value='昆明'>昆明</option>\t\r\n      <option value='南京'>南京</option>\r\n      <option value='深圳'>深圳</option>\r\n      <option value='成都'>成都</option>\r\n      <option value='武汉'>武汉</option>\r\n      <option value='重庆'>重庆</option>\r\n    </select>\r\n  </div></td></TR>\r\n<tr><td bgcolor='#F4F9FF'><div align='center'>店主性别:</div></td><td>\r\n  <div style='padding-left:10px; background-color:#F4F9FF;'>\r\n    <select name='filtersex'>\r\n      <option value='' selected></option>\r\n      <option value='1'>男</option>\r\n      <option value='2'>女</option>\r\n    </select>\r\n  </div></td></tr>\t");
        sb.Append("<tr><td bgcolor='#F4F9FF'><div align='center'>关键字:</div></td><td> \r\n\t\t  <div style='padding-left:10px; background-color:#F4F9FF;'>\r\n\t\t    <input name='filterkeyword' type='text' id='filterkeyword' size='12' value='' maxlength=30/>\r\n          </div></td></tr>");
        sb.Append("<tr><td ><div align='center' style='background-color:#F4F9FF;'>\r\n\t\t  <input type='submit' value='提交' />\r\n\t\t  </div></td><td align='center'>\r\n\t\t    <div style='padding-left:10px; background-color:#F4F9FF; height:23;'>\r\n\t\t      <div align='left'>\r\n\t\t        <input type='reset' value='取消'/>\t\r\n\t            </div>\r\n\t\t    </div></tr>\r\n\t\t\t<tr><td bgcolor='#ECF6FC' colspan='2'>&nbsp;</td>\r\n\t\t\t</tr>\r\n\t\t\t<tr><td>&nbsp;</td></tr>\r\n\t\t\t<tr><td colspan='2'><table cellpadding='0' cellspacing='0' width='100%'><tr>\r\n\t\t\t  <td width='188' bgcolor='#ECF6FC' align='left' height='23'><b><font color='#2F78B4'>店铺类目</font></b></td>\r\n\t\t\t</tr>\r\n\t\t\t<tr><td width='188'>dfdfsdfsdfds</td></tr></table></td>\r\n\t\t  </table>\r\n\t\t  </td><td>&nbsp;</td><td valign='top'>");
        sb.Append("<div align='center' width='750px'><table width='750px' cellpadding='0' cellspacing='0' bordercolor='#0C0F13'>");
        // The total shown comes from count1, not from the number of rows in ds.
        sb.Append("<tr><td width='100%' bgcolor='#D4EEFF' height='26' valign='middle' colspan='6' align='left'>总共找到<font size=4 color='red'>"+count1+"</font> 家店铺</td></tr>");
        sb.Append("<tr><td height='26' bgcolor='#F4F4F4' width='100%' colspan='6' align='left'>店铺列表（本页只列举商品数大于0的店铺)</td></tr>");
        sb.Append("<tr><td height='26' align='center'>店标</td>");
        sb.Append("<td height='26' align='center'>店名</td>");
        sb.Append("<td height='26' align='center'>商品数量</td>");
        sb.Append("<td height='26' align='center'>店主</td>");
        sb.Append("<td height='26' align='center'>卖家信用</td>");
        sb.Append("<td height='26' align='center' >开店时间</td></tr>");
      
        // Fill creates Tables[0] for a select even when no rows match, so an empty result still
        // renders the headers and a total.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // One count query per shop row: a result of 40 shops issues 40 further round trips
            // through Exsql.
            __sqlConut = "select count(*) from yx_product where yx_userid=" + dr["yx_shopuserid"].ToString();
            // Logo path, shop name and owner name are HTML-encoded before insertion, so their text
            // cannot close the surrounding attribute or tags.
            sb.Append("<tr><td height='26' align='center' width='17%'><img src='" + HttpUtility.HtmlEncode(dr["yx_shopLogo"].ToString()) + "'/></td>");
            sb.Append("<td height='26' align='center' width='27%'>" + HttpUtility.HtmlEncode(dr["yx_shopName"].ToString()) + "</td>");
            sb.Append("<td height='26' align='center'width='10%'>" +Exsql.YX_Execint(__sqlConut) + " </td>");
            sb.Append("<td height='26' align='center'width='15%' width='16%'>" + HttpUtility.HtmlEncode(dr["yx_user"].ToString()) + "</td>");
            sb.Append("<td height='26' align='center'width='16%'><font color='##D4EEFF'>暂未开通</font></td>");
            // The query names the column yx_Createshoptime; DataRow lookup by name falls back to a
            // case-insensitive match, so this spelling still resolves.
            sb.Append("<td height='26' align='center' width='15%'>" + dr["yx_createShopTime"].ToString() + "</td>");
        }
        sb.Append("</table></div>");
        sb.Append("</td></tr></table>");
        return sb.ToString();
    }


    protected string getProductClassList(string t_sqlConut, string t_sqlSeek, params object[] t_args)
    {
        string sql = "";
      
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        System.Data.SqlClient.SqlDataAdapter Dsda;
        DataSet ds = new DataSet();
        // The same t_args go to the count query, so each @p placeholder stands for the same value
        // in both statements.
        int count1 = Convert.ToInt32(YX_sql.Scalar(t_sqlConut, t_args));
        YX_sql _obj = new YX_sql();
        Dsda = new System.Data.SqlClient.SqlDataAdapter(t_sqlSeek, _obj.con);//查出所有的
        // Each argument is bound as @p plus its position, so the second argument becomes @p1; with
        // no t_args the loop adds nothing, as the keyword search expects.
        for (int i = 0; i < t_args.Length; i++) Dsda.SelectCommand.Parameters.AddWithValue("@p" + i, t_args[i]);
        Dsda.Fill(ds);    
         
        sb.Append("<table cellpadding='0' cellspacing='0' width='930' align='center' >");
        sb.Append("<tr><td width='188' valign='top'><table cellpadding='0' cellspacing='0' width=''>");
        sb.Append("<tr><td bgcolor='#ECF6FC' width='188' align='left' height='23' colspan='2' ><font color='#2F78B4'><b>店铺筛选 </b></font></td></tr>");
        sb.Append("<TR><TD align='center ' bgcolor='#F4F9FF'><div align='center'>所在地:</div></TD><td ><div style='padding-left:10px; background-color:#F4F9FF;'>");//所在地:
        sb.Append("<select name='filteraddr' id='filteraddr'>\r\n      <option value='' selected>所有城市</option>\r\n      <option value='北京'>北京</option>\r\n      <option value='上海'>上海</option>\r\n      <option value='广州'>广州</option>\r\n      <option value='杭州'>杭州</option>\r\n      <option value='昆明'>昆明</option>\t\r\n      <option value='南京'>南京</option>\r\n      <option value='深圳'>深圳</option>\r\n      <option value='成都'>成都</option>\r\n      <option value='武汉'>武汉</option>\r\n      <option value='重庆'>重庆</option>\r\n    </select>\r\n  </div></td></TR>\r\n<tr><td bgcolor='#F4F9FF'><div align='center'>店主性别:</div></td><td>\r\n  <div style='padding-left:10px; background-color:#F4F9FF;'>\r\n    <select name='filtersex'>\r\n      <option value='' selected></option>\r\n      <option value='1'>男</option>\r\n      <option value='2'>女</option>\r\n    </select>\r\n  </div></td></tr>\t");
        sb.Append("<tr><td bgcolor='#F4F9FF'><div align='center'>关键字:</div></td><td> \r\n\t\t  <div style='padding-left:10px; background-color:#F4F9FF;'>\r\n\t\t    <input name='filterkeyword' type='text' id='filterkeyword' size='12' value='' maxlength=30/>\r\n          </div></td></tr>");
        sb.Append("<tr><td ><div align='center' style='background-color:#F4F9FF;'>\r\n\t\t  <input type='submit' value='提交' />\r\n\t\t  </div></td><td align='center'>\r\n\t\t    <div style='padding-left:10px; background-color:#F4F9FF; height:23;'>\r\n\t\t      <div align='left'>\r\n\t\t        <input type='reset' value='取消'/>\t\r\n\t            </div>\r\n\t\t    </div></tr>\r\n\t\t\t<tr><td bgcolor='#ECF6FC' colspan='2'>&nbsp;</td>\r\n\t\t\t</tr>\r\n\t\t\t<tr><td>&nbsp;</td></tr>\r\n\t\t\t<tr><td colspan='2'><table cellpadding='0' cellspacing='0' width='100%'><tr>\r\n\t\t\t  <td width='188' bgcolor='#ECF6FC' align='left' height='23'><b><font color='#2F78B4'>店铺类目</font></b></td>\r\n\t\t\t</tr>\r\n\t\t\t<tr><td width='188'>dfdfsdfsdfds</td></tr></table></td>\r\n\t\t  </table>\r\n\t\t  </td><td>&nbsp;</td><td valign='top'>");
        sb.Append("<div align='center' width='750px'><table width='750px' cellpadding='0' cellspacing='0' bordercolor='#0C0F13'>");
        sb.Append("<tr><td width='100%' bgcolor='#D4EEFF' height='26' valign='middle' colspan='6' align='left'>总共找到<font size=4 color='red'>" + count1 + "</font> 家店铺</td></tr>");
        sb.Append("<tr><td height='26' bgcolor='#F4F4F4' width='100%' colspan='6' align='left'>店铺列表（本页只列举商品数大于0的店铺)</td></tr>");
        sb.Append("<tr><td height='26' align='center'>店标</td>");
        sb.Append("<td height='26' align='center'>店名</td>");
        sb.Append("<td height='26' align='center'>商品数量</td>");
        sb.Append("<td height='26' align='center'>店主</td>");
        sb.Append("<td height='26' align='center'>卖家信用</td>");
        sb.Append("<td height='26' align='center' >开店时间</td></tr>");
        // Same row layout as the class-id overload, with one product-count query per shop.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // yx_shopuserid is read from the filled row and spliced as text into the per-shop
            // product count.
            sql = "select count(*) from yx_product where yx_userid=" + dr["yx_shopuserid"].ToString();
           
            sb.Append("<tr><td height='26' align='center' width='17%'><img src='" + HttpUtility.HtmlEncode(dr["yx_shopLogo"].ToString()) + "'/></td>");
            sb.Append("<td height='26' align='center' width='27%'>" + HttpUtility.HtmlEncode(dr["yx_shopName"].ToString()) + "</td>");
            sb.Append("<td height='26' align='center'width='10%'>" + Exsql.YX_Execint(sql) + " </td>");
            sb.Append("<td height='26' align='center'width='15%' width='16%'>" + HttpUtility.HtmlEncode(dr["yx_user"].ToString()) + "</td>");
            sb.Append("<td height='26' align='center'width='16%'><font color='##D4EEFF'>暂未开通</font></td>");
            sb.Append("<td height='26' align='center' width='15%'>" + dr["yx_createShopTime"].ToString() + "</td>");
        }
        sb.Append("</table></div>");
        sb.Append("</td></tr></table>");
        return sb.ToString();
    }


   
}
