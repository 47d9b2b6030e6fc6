using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using DrabeTra;
using RALTAFEN.ProductPages;

public partial class YX_ShopVotere : System.Web.UI.Page
{

    /// <summary>
    /// 店铺產品咨詢
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Seller reply page for shop product questions. Each action matches the vote id, the
        // product id and the logged-in user as yx_selluser.
        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
        int id = 0;
        int voteid = 0;
        int userid = 0;
        string username = "";
        string strReturn = "";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (Request.Cookies[ProductCMS.GetCookieName()] != null)
        {
            // A missing CH_userid converts to 0, and a non-numeric one throws FormatException.
            userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
            // The user name is stored encrypted in the cookie. It is only used for the
            // showShop.aspx redirect.
            username = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]);
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "yx_viplogin.aspx");
            return;
        }
        if (Request["proid"] != null)
        {
            id = Convert.ToInt32(Request["proid"]);
        }
        if (Request["voteid"] != null)
        {
            voteid = Convert.ToInt32(Request["voteid"]);
        }
        // A value of 0 means proid or voteid was absent or sent as 0.
        if (id == 0 || voteid == 0)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("参数错误");
        }
        string action = "";
        if (Request["Action"] != null)
        {
            action = Request["Action"].ToString();
        }

        string buyproif = "";
        if (Request["buyproif"] != null)
        {
            // Any buyproif value selects the single-mall redirects. strReturn keeps the flag in
            // the form action so the next post takes the same branch.
            strReturn = "&buyproif=yes";
            buyproif = Request["buyproif"].ToString();
        }
        ///這個是如果是在單用戶商城裏地話
        if (buyproif != "")
        {
            //在商城裏的
            if (action == "OK")
            {
                // Quotes in the reply are doubled to stay inside the literal. DateTime.Now is
                // written in the server culture's format.
                string sql = "update yx_vote set yx_hfcontent='" + (Request["replycontent"] ?? "").Replace("'", "''") + "',yx_voidhftime='" + DateTime.Now + "' where yx_id=" + voteid + " and yx_proid=" + id + " and yx_selluser=" + userid + "";
                try
                {
                    Exsql.YX_ExecSql(sql);
                    DrabeTra.DrabeTra_fc.Show_Msg("回复成功", "showbuyproduct.aspx?yx_mid=" + id + "");
                }
                catch
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
            if (action == "del")
            {
                string sql = "delete from  yx_vote  where yx_id=" + voteid + " and yx_proid=" + id + " and yx_selluser=" + userid + "";
                try
                {
                    Exsql.YX_ExecSql(sql);
                    DrabeTra.DrabeTra_fc.Show_Msg("删除成功", "showbuyproduct.aspx?yx_mid=" + id + "");
                }
                catch
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
        }
        else
        {
            //多商城的情況
            if (action == "OK")
            {
                string sql = "update yx_vote set yx_hfcontent='" + (Request["replycontent"] ?? "").Replace("'", "''") + "',yx_voidhftime='" + DateTime.Now + "' where yx_id=" + voteid + " and yx_proid=" + id + " and yx_selluser=" + userid + "";
                try
                {
                    Exsql.YX_ExecSql(sql);
                    // In the multi-shop case the redirect goes to the seller's own shop page,
                    // keyed by the decrypted name appended unencoded.
                    DrabeTra.DrabeTra_fc.Show_Msg("回复成功", "showShop.aspx?uin=" + username + "");
                }
                catch
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
            if (action == "del")
            {
                string sql = "delete from  yx_vote  where yx_id=" + voteid + " and yx_proid=" + id + " and yx_selluser=" + userid + "";
                try
                {
                    Exsql.YX_ExecSql(sql);
                    DrabeTra.DrabeTra_fc.Show_Msg("删除成功", "showShop.aspx?uin=" + username + "");
                }
                catch
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
        }
        ///===============================================
        ///查詢要回復的問題是否是登錄者的
        string sel = "select yx_vote.yx_votecontent,yx_votetiem,yx_user,yx_selluser,yx_hfcontent from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_vote.yx_id=" + voteid + "";
        // The single @str parameter carries the whole query to the showsql procedure, with a
        // declared size of 300.
        YX_sql.YX_ProceducreParameter[] parameters = new YX_sql.YX_ProceducreParameter[]{						
							new YX_sql.YX_ProceducreParameter{
                                 L_strPName = "@str",
                                 L_iPSize = 300,
                                 L_dbtPType = SqlDbType.VarChar,
                                 L_pdDirection = ParameterDirection.Input,
                                 L_obPValue = sel
                             }
			   };
        DataSet ds = Exsql.YX_PROCEDURE_DataSet("showsql", parameters);
        DataTable dw = ds.Tables[0];
        // No row means an unknown vote id or an asker missing from yx_userinfo.
        if (dw.Rows.Count < 1)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("参数错误2");
        }
        else
        {
            DataRow dr = dw.Rows[0];
            // The form is only built for the seller recorded on the question.
            if (Convert.ToInt32(dr["yx_selluser"]) != userid)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
            }
            else
            {
                //檢查是否已經回復信息
                string rebackcontent = dr["yx_hfcontent"].ToString();
                // Posts back here with Action=OK. proid and voteid travel in the hidden fields
                // below.
                sb.Append("<FORM name=formddd method=post action='?Action=OK" + strReturn + "' target=_top onsubmit=\"return Validator.Validate(document.getElementById('formddd'),2)\"><TABLE cellSpacing=0 cellPadding=5 width=100% border=0>");
                sb.Append("<input type=hidden value=" + id + " name=proid>");
                sb.Append("<input type=hidden value=" + voteid + " name=voteid>");
                sb.Append("\r\n  <TBODY>\r\n  <TR>\r\n    <TD class=line_dashed2 align=right width=80 height=30><B>提问者：</B></TD>\r\n    <TD class=line_dashed2>" + HttpUtility.HtmlEncode(dr["yx_user"].ToString()) + "</TD></TR>");
                sb.Append("\r\n  <TR>\r\n    <TD class=line_dashed2 align=right height=25><B>日　期</B>：</TD>\r\n    <TD class=line_dashed2>" + dr["yx_votetiem"] + "</TD></TR>");
                sb.Append("\r\n  <TR>\r\n    <TD class=line_dashed2 align=right height=25><B>问　题：</B></TD>\r\n    <TD class=line_dashed2>" + HttpUtility.HtmlEncode(dr["yx_votecontent"].ToString()) + "</TD></TR>");
                // The current reply is prefilled HTML-encoded. The 3–100 limit comes from the
                // client validator attributes.
                sb.Append("\r\n  <TR>\r\n    <TD vAlign=top align=right><B>回　复：</B></TD>\r\n    <TD><TEXTAREA name=replycontent rows=6 cols=40 require='true' datatype='LimitB' min='3' max='100'  msg='回复最少3字,最多100字'>" + HttpUtility.HtmlEncode(rebackcontent) + "</TEXTAREA></TD></TR>");
                sb.Append("\r\n  <TR>\r\n    <TD>&nbsp;</TD>\r\n    <TD>回复最多100字 <INPUT type=submit value= 确定 style='width:50px'> <INPUT type=reset value= 清空  style='width:50px' name=重置></TD></TR></TBODY></TABLE>\t</FORM>");
            }
        }
        string HTML = "";
        DrabeTra.DrabeTra_CMS C = new DrabeTra.DrabeTra_CMS();
        HTML = C.GetAllTag("YX_ShopVotere");
        // Tag expansion runs before the page placeholders are filled. That way the generated form
        // and vipstr never pass through tag processing.
        HTML = C.GetUserTag(HTML);
        HTML = C.ReplaceHtmlTag(HTML);
        HTML = C.GetStaticTag(HTML);
        HTML = HTML.Replace("{$Hope_ShowWriteVote$}", sb.ToString());
        HTML = HTML.Replace("{$Hope_SiteUser$}", HttpUtility.HtmlEncode(Request["vipstr"]));
        // The skin placeholder is replaced last, after all the tags have been expanded.
        HTML = HTML.Replace("{$Hope_Skin$}", C.SitSkinName());
        Response.Write(HTML);
    }
}
