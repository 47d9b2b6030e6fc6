/*
 * Lets a seller answer or delete a buyer's question about a product, stored as a row in yx_vote.
 * Login comes from the cookie, and proid and voteid come from the form or query. Action=OK writes
 * the reply and Action=del removes the row; both are limited to rows whose yx_selluser is the
 * current user, followed by a message pointing back to the product page. The question is then
 * loaded through the "showsql" stored procedure, and for its seller a reply form is rendered into
 * the template.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;
using RALTAFEN.ProductPages;
public partial class YX_ProVotere : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql Exsql = new YX_sql();
        int proid = 0;
        int voteid = 0;
        int userid = 0;

        StringBuilder ShowRe = new StringBuilder();
        if (Request.Cookies[ProductCMS.GetCookieName()] != null)
        {
            userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);

        }
        else
        {
            DrabeTra_fc.Show_Msg("请先登录", "yx_viplogin.aspx");
            // Leaves Page_Load without Response.End, so nothing else is rendered.
            return;
        }
        if (Request["proid"] != null)
        {
            // A non-numeric value throws FormatException.
            proid = Convert.ToInt32(Request["proid"]);

        }
        if (Request["voteid"] != null)
        {
            voteid = Convert.ToInt32(Request["voteid"]);

        }

        // Covers either value missing or zero.
        if (proid == 0 || voteid == 0)
        {
            DrabeTra_fc.Show_Msg("参数错误");
        }
        //判断是否是从购买过来的，如果是，跳转到指定地方
        string buprostr = "";
        string buproifstr = "";
        // Any buyproif value selects showbuyproduct.aspx as the return page and adds &buyproif=yes
        // to the reply form's action, so the flag survives the post.
        if (Request["buyproif"] != null)
        {
            buproifstr = "&buyproif=yes";
            buprostr = Request["buyproif"].ToString();
        }
        string yx_action = "";
        if (Request["Action"] != null)
        {
            yx_action = Request["Action"].ToString();
        }
        string strsql;
        if (buprostr != "")
        {
            if (yx_action == "OK")  //判断是回复
            {
                // A missing reply becomes empty, and each single quote is doubled for the SQL
                // literal, so it's becomes it''s.
                string replycontent = (Request["replycontent"] ?? "").Replace("'", "''");
                // The yx_selluser condition limits the update to questions on the current user's
                // own listings. DateTime.Now is turned into text using the server's current
                // culture.
                strsql = "update yx_vote set yx_hfcontent='" + replycontent + "',yx_voidhftime='" + DateTime.Now + "' where yx_id=" + voteid + " and yx_proid=" + proid + " and yx_selluser=" + userid + "";
                try
                {
                    Exsql.YX_ExecSql(strsql);
                    // Any exception from the update falls to the catch and shows the generic error
                    // message instead.
                    DrabeTra_fc.Show_Msg("回复成功", "showbuyproduct.aspx?yx_mid=" + proid + "");
                }
                catch
                {
                    DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
            if (yx_action == "del")  //删除留言
            {
                strsql = "delete from  yx_vote  where yx_id=" + voteid + " and yx_proid=" + proid + " and yx_selluser=" + userid + "";
                try
                {
                    Exsql.YX_ExecSql(strsql);
                    DrabeTra_fc.Show_Msg("删除成功", "showbuyproduct.aspx?yx_mid=" + proid + "");
                }
                catch
                {
                    DrabeTra_fc.Show_Msg("参数错误3");
                }
            }

        }
        else
        {
            // Same actions as above, but they return to showproduct.aspx.
            if (yx_action == "OK")  //判断是回复
            {
                string replycontent = (Request["replycontent"] ?? "").Replace("'", "''");
                strsql = "update yx_vote set yx_hfcontent='" + replycontent + "',yx_voidhftime='" + DateTime.Now + "' where yx_id=" + voteid + " and yx_proid=" + proid + " and yx_selluser=" + userid + "";
                try
                {
                    Exsql.YX_ExecSql(strsql);
                    DrabeTra_fc.Show_Msg("回复成功", "showproduct.aspx?yx_mid=" + proid + "");
                }
                catch
                {
                    DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
            if (yx_action == "del")  //删除留言
            {
                strsql = "delete from  yx_vote  where yx_id=" + voteid + " and yx_proid=" + proid + " and yx_selluser=" + userid + "";
                try
                {
                    Exsql.YX_ExecSql(strsql);
                    DrabeTra_fc.Show_Msg("删除成功", "showproduct.aspx?yx_mid=" + proid + "");
                }
                catch
                {
                    DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
        }
        

        // The query selects by voteid alone; seller ownership is checked at the row test below.
        string s = "select yx_vote.yx_votecontent,yx_votetiem,yx_user,yx_selluser,yx_hfcontent from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_vote.yx_id=" + voteid + "";

        // One input parameter, @str, declared VarChar with size 300, carries the query text to the
        // procedure.
        YX_sql.YX_ProceducreParameter[] spa = new YX_sql.YX_ProceducreParameter[1];
        spa[0].L_dbtPType = SqlDbType.VarChar;
        spa[0].L_iPSize = 300;
        spa[0].L_obPValue = s;
        spa[0].L_pdDirection = ParameterDirection.Input;
        spa[0].L_strPName = "@str";

        DataSet mydset = Exsql.YX_PROCEDURE_DataSet("showsql", spa);
        // Reads the first result table the procedure returns.
        DataTable aa = mydset.Tables[0];
        if (aa.Rows.Count < 1)
        {
            DrabeTra_fc.Show_Msg("参数错误2");
        }
        else
        {
            DataRow dlr = aa.Rows[0];
            // Only the question's seller gets the reply form; anyone else gets the error message.
            if (Convert.ToInt32(dlr["yx_selluser"]) != userid)
            {
                DrabeTra_fc.Show_Msg("参数错误3");
            }
            else
            {
                string recontent= dlr["yx_hfcontent"].ToString();
       
                // The form posts back to this page with Action=OK. proid and voteid travel as
                // hidden fields, and Request[] reads form and query alike, so the checks above
                // find them.
                ShowRe.Append("<FORM name=formddd method=post action='?Action=OK" + buproifstr + "' target=_top onsubmit=\"return Validator.Validate(document.getElementById('formddd'),2)\"><TABLE cellSpacing=0 cellPadding=5 width=100% border=0>");
                ShowRe.Append("<input type=hidden value="+proid+" name=proid>");
                ShowRe.Append("<input type=hidden value=" + voteid + " name=voteid>");
                ShowRe.Append("\r\n  <TBODY>\r\n  <TR>\r\n    <TD class=line_dashed2 align=right width=80 height=30><B>提问者：</B></TD>\r\n    <TD class=line_dashed2>"+HttpUtility.HtmlEncode(dlr["yx_user"].ToString())+"</TD></TR>");
                ShowRe.Append("\r\n  <TR>\r\n    <TD class=line_dashed2 align=right height=25><B>日　期</B>：</TD>\r\n    <TD class=line_dashed2>"+dlr["yx_votetiem"]+"</TD></TR>");

        
                ShowRe.Append("\r\n  <TR>\r\n    <TD class=line_dashed2 align=right height=25><B>问　题：</B></TD>\r\n    <TD class=line_dashed2>" + HttpUtility.HtmlEncode(dlr["yx_votecontent"].ToString()) + "</TD></TR>");

                // Prefills any existing reply. The validator attributes limit it to 3–100
                // characters on the client.
                ShowRe.Append("\r\n  <TR>\r\n    <TD vAlign=top align=right><B>回　复：</B></TD>\r\n    <TD><TEXTAREA name=replycontent rows=6 cols=40 require='true' datatype='LimitB' min='3' max='100'  msg='回复最少3字,最多100字'>" +HttpUtility.HtmlEncode(recontent) + "</TEXTAREA></TD></TR>");
                ShowRe.Append("\r\n  <TR>\r\n    <TD>&nbsp;</TD>\r\n    <TD>回复最多100字 <INPUT type=submit value= 确定 style='width:50px'> <INPUT type=reset value= 清空  style='width:50px' name=重置></TD></TR></TBODY></TABLE>\t</FORM>");
            }
        }
         
    
        string result = "";
        StringBuilder htmbulider = new StringBuilder();
         
        DrabeTra_CMS cms = new DrabeTra_CMS();
        // Only GetAllTag runs here, without the user, HTML or static passes used by the other
        // pages.
        result = cms.GetAllTag("YX_ProVotere");

        result = result.Replace("{$Hope_ShowWriteVote$}", ShowRe.ToString());
        // vipstr is taken from the request and HTML-encoded.
        result = result.Replace("{$Hope_SiteUser$}", HttpUtility.HtmlEncode(Request["vipstr"]));
        Response.Write(result);

    }
}
