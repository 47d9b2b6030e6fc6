/*
 * Shows and saves the logged-in member's profile. On a first request without Action=Save,
 * OderShowBind loads the YX_UserInfo row for the cookie's CH_userid into the public fields.
 * Page_Load then fills the "Yx_VipInfo" template placeholders with those fields, HTML-encoded
 * except for the prebuilt sex radio table. With Action=Save, Update writes the posted form back to
 * the same row and nothing is rendered. Both paths read CH_userid from the login cookie, so the
 * cookie must be present.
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
using System.Text;
using RALTAFEN.ProductPages;


public partial class VipUser_Yx_VipInfo : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

    /// <summary>
    /// Filled by OderShowBind from columns: t1 YX_UserAddr, t3 YX_UserAnswer, t4 YX_UserBrithday,
    /// t5 YX_UserEmail, t6 YX_UserHttp, t7 YX_Mobel, t8 YX_UserMSN, t9 YX_UserCode, t10 YX_UserQQ,
    /// t11 YX_UserPwdQuestion, t13 YX_UserTel whole, t14 YX_UserTname; t2 is the phone part after
    /// '-', t12 the sex as an int and t15 the radio HTML built from it.
    /// </summary>
    public string t1="";
    public string t2="";
    public string t3="";
    public string t4="";
    public string t5="";
    public string t6="";
    public string t7="";
    public string t8="";
    public string t9="";
    public string t10="";
    public string t11="";
    public int t12;
    public string t13="";
    public string t14 = "";
    public string t15 = "";

    /// <summary>
    /// prov and city are items 0 and 1 of YX_Area; qh is item 0 of YX_UserTel split on '-'.
    /// </summary>
    public string prov = "";
    public string city = "";//省市区县
    public string qh = "";//区号

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            if (Request["Action"] == "Save")
            {
                Update();
                // Return skips the template rendering, so a save request produces only Update's
                // message.
                return;
            }
            else
            {


                // This must run before the replacements so the fields hold the stored values; when
                // no row matches, it redirects to Default.aspx instead.
                OderShowBind();

                string Html = "";
                StringBuilder sb = new StringBuilder();
                DrabeTra_CMS cms = new DrabeTra_CMS();
                Html = cms.GetAllTag("Yx_VipInfo");//读取模板
                Html = cms.GetUserTag(Html);//替换用户自定义标签

                Html = cms.ReplaceHtmlTag(Html);//替换通用标签


                Html = cms.GetStaticTag(Html);
                Html = cms.GetStaticTag(Html);//二次替换标签


                sb.Append(Html);//生成最终HTML
                // The values come from what members saved through Update and are HTML-encoded
                // before insertion. t15 is inserted raw because it is markup built in
                // OderShowBind.
                sb.Replace("{$prov$}", Server.HtmlEncode(prov));
                sb.Replace("{$city$}", Server.HtmlEncode(city));
                sb.Replace("{$Hope_Userdq$}", Server.HtmlEncode(qh));
                sb.Replace("{$Hope_UserWebSit$}", Server.HtmlEncode(t6));
                sb.Replace("{$Hope_UserEmail$}", Server.HtmlEncode(t5));
                sb.Replace("{$Hope_UserTName$}", Server.HtmlEncode(t14));
                sb.Replace("{$Hope_UserBirthday$}", Server.HtmlEncode(t4));
                sb.Replace("{$Hope_UserAddr$}", Server.HtmlEncode(t1));
                sb.Replace("{$Hope_UserPost$}", Server.HtmlEncode(t9));
                sb.Replace("{$Hope_UserMovePhoto$}", Server.HtmlEncode(t7));
                sb.Replace("{$Hope_UserTel$}", Server.HtmlEncode(t2));
                sb.Replace("{$Hope_UserQQ$}", Server.HtmlEncode(t10));
                sb.Replace("{$Hope_UserMSN$}", Server.HtmlEncode(t8));
                sb.Replace("{$Hope_UserSex$}", t15);
                sb.Replace("{$Hope_UserAnswer$}", Server.HtmlEncode(t3));
                sb.Replace("{$Hope_UserQuestion$}", Server.HtmlEncode(t11));

                sb.Replace("{$Hope_Skin$}", cms.SitSkinName());//站点皮肤

                Html = cms.ReplaceHtmlTag(Html);//3次替换标签

                Response.Write(sb.ToString());
            }
        }
    }

    /// <summary>
    /// Reads the profile row by the cookie's CH_userid as a parameter. Closing the reader also
    /// closes the connection because of CloseConnection.
    /// </summary>
    protected void OderShowBind()
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }

        string queryStr = "SELECT * FROM YX_UserInfo WHERE YX_UserID=@YX_UserID";
        SqlCommand thisCmd = new SqlCommand(queryStr, Exsql.con);
        // This requires the login cookie; without it the cookie indexer gives null and this line
        // throws.
        thisCmd.Parameters.AddWithValue("@YX_UserID", Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
        SqlDataReader thisdr = null;

        try
        {
            thisdr = thisCmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ex)
        {
            Response.Write("读取用户信息时出错！<br>" + ex.Message);
        }

        if (thisdr.Read())
        {
            t1 = thisdr["YX_UserAddr"].ToString();
            t3 = thisdr["YX_UserAnswer"].ToString();
            t4 = thisdr["YX_UserBrithday"].ToString();
            t5 = thisdr["YX_UserEmail"].ToString();
            t6 = thisdr["YX_UserHttp"].ToString();
            t7 = thisdr["YX_Mobel"].ToString();
            t8 = thisdr["YX_UserMSN"].ToString();
            t9 = thisdr["YX_UserCode"].ToString();
            t10 =thisdr["YX_UserQQ"].ToString();
            t11 = thisdr["YX_UserPwdQuestion"].ToString();
            // YX_UserSex must hold an integer text. A value of 1 checks the value-1 radio button,
            // and any other value checks the value-0 one.
            t12 = Convert.ToInt32(thisdr["YX_UserSex"].ToString());
            t13 = thisdr["YX_UserTel"].ToString();
            t14 = thisdr["YX_UserTname"].ToString();
            // Update stores YX_UserTel as dq, "-", viptel. These two lines take items 0 and 1 of
            // ret_Arry's result, with '-' passed as the separator, into qh and t2.
            qh = DrabeTra_fc.ret_Arry(thisdr["YX_UserTel"].ToString(), '-')[0];
            t2 = DrabeTra_fc.ret_Arry(thisdr["YX_UserTel"].ToString(), '-')[1];

            // Update stores YX_Area as prov, ",", city. Here ret_Arry is called without a
            // separator argument, and items 0 and 1 go to prov and city.
            prov = DrabeTra_fc.ret_Arry(thisdr["YX_Area"].ToString())[0];
            city = DrabeTra_fc.ret_Arry(thisdr["YX_Area"].ToString())[1];

           

            // The stored choice is pre-checked, so posting the form sends vipsex back as 0 or 1
            // for Update.
            if (t12 == 1)
            {
                t15 = "<table id='vipsex' border='0' style='width:150px;'><tr><td><input id='vipsex' type='radio' name='vipsex' value='0' />	<label for='vipsex_0'>女</label></td><td><input id='vipsex' type='radio' name='vipsex' value='1' checked='checked' /><label for='vipsex_1'>男</label></td></tr></table>";
            }
            else
            {
                t15 = "<table id='vipsex' border='0' style='width:150px;'><tr><td><input id='vipsex' type='radio' name='vipsex' value='0'  checked='checked' />	<label for='vipsex_0'>女</label></td><td><input id='vipsex' type='radio' name='vipsex' value='1' /><label for='vipsex_1'>男</label></td></tr></table>";
            }

           
        }
        else
        {
            Response.Redirect("~/Default.aspx");
        }
        thisdr.Close();
    }



    /// <summary>
    /// Joins the area as prov + "," + city and the phone as dq + "-" + viptel, the same formats
    /// OderShowBind splits. For example, dq "010" and viptel "1234" give "010-1234". Every value is
    /// bound as a parameter, and the row is chosen by the cookie's user id.
    /// </summary>
    protected void Update()
    {
        string str = Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"].ToString();
        string strxx=Request["prov"]+","+Request["city"];


        string viptel = Request["dq"] + "-" + Request["viptel"];
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！" + ex.Message);
        }

        // Thirteen columns are set, each from one parameter bound below.
        string strcomm = "UPDATE YX_UserInfo SET " + "YX_UserAnswer=@YX_UserAnswer," + "YX_UserBrithday=@YX_UserBrithday," + "YX_UserEmail=@YX_UserEmail," + "YX_UserHttp=@YX_UserHttp," + "YX_Mobel=@YX_Mobel," + "YX_Area=@YX_Area," + "YX_UserMSN=@YX_UserMSN," + "YX_UserCode=@YX_UserCode," + "YX_UserQQ=@YX_UserQQ," + "YX_UserPwdQuestion=@YX_UserPwdQuestion," + "YX_UserSex=@YX_UserSex," + "YX_UserTel=@YX_UserTel," + "YX_UserTname=@YX_UserTname" + "  where YX_UserID=@YX_UserID";




        SqlCommand thisCmd = new SqlCommand(strcomm, Exsql.con);
        // vipanswer, viphome and vipmobile are stored unfiltered, with null turned into an empty
        // string.
        thisCmd.Parameters.AddWithValue("@YX_UserAnswer", Request["vipanswer"] ?? "");
        // The remaining fields go through ClearInputString with their own length as the limit.
        // Because .Length is read first, each of these fields must be present in the request.
        thisCmd.Parameters.AddWithValue("@YX_UserBrithday", ClearInputString(Request["vipborn"], Request["vipborn"].Length));
        thisCmd.Parameters.AddWithValue("@YX_UserEmail", ClearInputString(Request["vipemail"], Request["vipemail"].Length));
        thisCmd.Parameters.AddWithValue("@YX_UserHttp", Request["viphome"] ?? "");
        thisCmd.Parameters.AddWithValue("@YX_Mobel", Request["vipmobile"] ?? "");
        thisCmd.Parameters.AddWithValue("@YX_Area", strxx);
        thisCmd.Parameters.AddWithValue("@YX_UserMSN", ClearInputString(Request["vipmsn"], Request["vipmsn"].Length));
        thisCmd.Parameters.AddWithValue("@YX_UserCode", ClearInputString(Request["vippost"], Request["vippost"].Length));
        thisCmd.Parameters.AddWithValue("@YX_UserQQ", ClearInputString(Request["vipqq"], Request["vipqq"].Length));
        thisCmd.Parameters.AddWithValue("@YX_UserPwdQuestion", ClearInputString(Request["vipquestion"], Request["vipquestion"].Length));
        // vipsex is stored as the filtered text, such as "0" or "1", which OderShowBind later
        // reads back with Convert.ToInt32.
        thisCmd.Parameters.AddWithValue("@YX_UserSex", ClearInputString(Request["vipsex"], Request["vipsex"].Length));
        thisCmd.Parameters.AddWithValue("@YX_UserTel", viptel);
        thisCmd.Parameters.AddWithValue("@YX_UserTname", ClearInputString(Request["viprealname"], Request["viprealname"].Length));
        thisCmd.Parameters.AddWithValue("@YX_UserID", str);


        try
        {
            thisCmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            // On failure the connection is closed and the method returns before the success
            // message.
            Response.Write("修改用户信息时出错！<br>" + ex.Message);
            Exsql.Close();
            return;
        }
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功", "Yx_VipInfo.aspx");

    }

    /// <summary>
    /// Same filter as on the send and find-password pages: trim, cut to maxlength, drop '"',
    /// '&lt;', '&gt;' and ' ', then remove every single quote. Because spaces are removed, a value
    /// typed as "a b" is stored as "ab".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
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

}
