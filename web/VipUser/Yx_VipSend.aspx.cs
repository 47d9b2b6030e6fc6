/*
 * Lets a logged-in member send a message. A request with Action=Send goes to Default.aspx when
 * Session["userid"] is missing. Otherwise SendMessages inserts the filtered title and content into
 * Yx_Messages with Yx_GetID fixed at '0', and a success message points to Managevip_index.aspx.
 * Any other request renders the "Yx_VipSend" template. Button1_Click runs the same insert behind
 * the same session check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
using System.Text;
using RALTAFEN.ProductPages;


public partial class VipUser_Yx_VipSend : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {

        

        if (Request["Action"] == "Send")
        {
            if (Session["userid"] == null)
            {
                // Response.Redirect ends the request, so SendMessages is not reached without a
                // session.
                Response.Redirect("~/Default.aspx");
            }
            SendMessages();
           DrabeTra_fc.Show_Msg("消息发送成功","Managevip_index.aspx");
        }
        else
        {


            string Html = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            Html = cms.GetAllTag("Yx_VipSend");//读取模板
            Html = cms.GetUserTag(Html);//替换用户自定义标签

            Html = cms.ReplaceHtmlTag(Html);//替换通用标签


            Html = cms.GetStaticTag(Html);
            Html = cms.GetStaticTag(Html);//二次替换标签


            sb.Append(Html);//生成最终HTML
            sb.Replace("{$Hope_Skin$}", cms.SitSkinName());//站点皮肤

            Html = cms.ReplaceHtmlTag(Html);//3次替换标签

            Response.Write(sb.ToString());
           
        }
    }

    private void SendMessages()
    {
       // The Length of both Yx_MTitle and Yx_MContent is read here, so both must be posted.
       if (ClearInputString(Request["Yx_MTitle"],Request["Yx_MTitle"].Length) != null && ClearInputString(Request["Yx_MContent"],Request["Yx_MContent"].Length) != null)
        {
            // The sender id and name come from Session["userid"] and Session["username"], not from
            // the form, and both must be set.
            string u_id = Session["userid"].ToString();
            string u_name = Session["username"].ToString();

            try
            {
                Exsql.Open();
            }
            catch (Exception ex)
            {
                Response.Write("数据库连接失败！<br>" + ex.Message);
            }

            string strcomm;
           
                // Yx_GetID is the literal '0' in the SQL. The read flag, the handled flag and the
                // time are not set here and take what the table supplies.
                strcomm = "INSERT INTO Yx_Messages(Yx_SendID,Yx_UserName,Yx_GetID,Yx_Title,Yx_Content) VALUES(@Yx_SendID,@Yx_UserName,'0',@Yx_Title,@Yx_Content)";
            SqlCommand sc = new SqlCommand(strcomm, Exsql.con);
            sc.Parameters.AddWithValue("@Yx_SendID", u_id);
            sc.Parameters.AddWithValue("@Yx_UserName", u_name);
            // Each field is filtered again here with the same result as in the check above; for
            // example, the title "Hi <there>" is stored as "Hithere".
            sc.Parameters.AddWithValue("@Yx_Title", ClearInputString(Request["Yx_MTitle"], Request["Yx_MTitle"].Length));
            sc.Parameters.AddWithValue("@Yx_Content", ClearInputString(Request["Yx_MContent"], Request["Yx_MContent"].Length));
            try
            {
                sc.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // On insert failure the connection is closed and Response.End stops the request,
                // so Page_Load's success message is not shown.
                Response.Write("添加在线信息时出错！<br>" + ex.Message);
                Exsql.Close();
                Response.End();
            }
            Exsql.Close();
        }
       

    }
    //过滤字符串
    private string ClearInputString(string inputstring,int maxlength)
    {
        // Null or empty input gives ""; otherwise the text is trimmed, cut to maxlength, stripped
        // of '"', '<', '>' and ' ', and then every single quote is removed. Message content
        // therefore loses its spaces: "see you" is stored as "seeyou".
        StringBuilder retval = new StringBuilder();
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);

            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        retval.Append("");
                        break;
                    case '>':
                        retval.Append("");
                        break;
                    case '<':
                        retval.Append("");
                        break;
                    case ' ':
                        retval.Append("");
                        break;
                    default:
                        retval.Append(inputstring[i]);
                        break;
                }
            }
            retval.Replace("'", "");
        }
        return retval.ToString();

    }

    /// <summary>
    /// Server-button handler. It checks the session, then runs the same insert as Action=Send but
    /// shows no success message of its own.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Session["userid"] == null)
        {
            Response.Redirect("~/Default.aspx");
        }
        else
        {
            SendMessages();
        }
    }
}
