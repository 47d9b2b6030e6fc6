using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using DrabeTra;
using RALTAFEN.ProductPages;
public partial class VipUser_VipReg : System.Web.UI.Page
{
    private string ipaddr="";   //ip地址
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
    if(Request.Cookies[ProductCMS.GetCookieName()]!=null)
       {
          DrabeTra_fc.Show_Msg("你已经登录了","Default_vip.aspx");
          Response.End();
       }
       if (!IsPostBack)
       {
            //添加url Cookie
            if(this.Request.UrlReferrer!=null && this.Request["Action"]==null)
            {
                if (this.Request.Cookies["url"] == null)
                {
                    HttpCookie url = new HttpCookie("url", this.Request.UrlReferrer.ToString());
                    this.Response.AppendCookie(url);
                }
                else
                {
                    this.Response.Cookies["url"].Value = this.Request.UrlReferrer.ToString();
                }

                //添加regCookie
                HttpCookie reg;
                if (Request.Cookies["reg"] == null)
                {
                    reg = new HttpCookie("reg", "1");
                    Response.AppendCookie(reg);
                }
            }
        }
        // Parameter row 1 is read on its own connection. A YX_UserReg of 0 blocks registration.
        string strs1 = "Select * from YX_UserParameter where YX_ID=1";
        YX_sql myconn1 = new YX_sql();
        myconn1.Open();
        SqlDataReader dr1 = myconn1.Re_dr(strs1);
        if (dr1.Read())
        {
            if (Convert.ToInt16(dr1["YX_UserReg"])==0)
            {
                // The reader and connection are closed before Response.End, since End stops the
                // page.
                DrabeTra_fc.Show_Msg("当然系统不允许注册", "../default.aspx");
                dr1.Close();
                myconn1.Close();
                Response.End();
            }
        }
        dr1.Close();
        dr1.Dispose();
        myconn1.Close();
        // Registration runs before the template is rendered. A successful Reg redirects, so the
        // page below is only written when Reg does not end the request.
        if (Request["Action"] == "Add")
            Reg();

        Exsql.Close();
        string Pagestr = "";
        StringBuilder builder = new StringBuilder();
        DrabeTra_CMS chope = new DrabeTra_CMS();
        Pagestr = chope.GetAllTag("VipReg");

        Pagestr = chope.GetUserTag(Pagestr);
        Pagestr = chope.ReplaceHtmlTag(Pagestr);
        Pagestr = chope.GetStaticTag(Pagestr);
        // A second pass replaces static tags that the first pass brought in.
        Pagestr = chope.GetStaticTag(Pagestr);
        builder.Append(Pagestr);
        builder.Replace("{$Hope_Context$}", "");
        builder.Replace("{$Hope_Brand$}", "");
        builder.Replace("{$Hope_Type$}", "会员注册-");
        builder.Replace("{$Hope_Skin$}", chope.SitSkinName().ToString());
        Pagestr = chope.ReplaceHtmlTag(Pagestr);
        Response.Write(builder.ToString());
       
    }
    protected void regnobtn_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Default.aspx");
    }
    
    /// <summary>
    /// Returns true when any YX_UserInfo row has this user name. An open failure is written to the
    /// response, but the query still runs.
    /// </summary>
    protected bool IsAgain(string userName)
    {
        bool returnValue = false;
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        SqlDataAdapter da = new SqlDataAdapter("select * from YX_UserInfo where YX_User=@YX_User", Exsql.con);
        da.SelectCommand.Parameters.AddWithValue("@YX_User", userName);
        DataSet ds = new DataSet();
        da.Fill(ds, "tab3");
        DataTable dt = ds.Tables["tab3"];
        if (dt.Rows.Count > 0)
        {   
            returnValue=true;
        }
        else
        {
            returnValue=false;          
        }
        return returnValue;
    }

    protected bool IsAgainEmail(string userEmail)
    { 
        bool returnValue = false;

        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        SqlDataAdapter da = new SqlDataAdapter("select * from YX_UserInfo where yx_useremail=@yx_useremail", Exsql.con);
        da.SelectCommand.Parameters.AddWithValue("@yx_useremail", userEmail);
        DataSet ds = new DataSet();
        da.Fill(ds, "tab3");
        DataTable dt = ds.Tables["tab3"];
        if (dt.Rows.Count > 0)
        {
            returnValue = true;
        }
        else
        {
            returnValue = false;
        }
        return returnValue;
    }
    protected void VipReg()
    {
        // ClearInputString gets the raw length as its limit, so trimming the already trimmed text
        // never shortens it. A missing form field makes .Length throw here.
        string vipName = this.ClearInputString(Request["vipname"], Request["vipname"].Length);
        
        // The area is stored as "prov,city", for example "12,34". The raw prov and city values are
        // also stored separately in yx_sf and yx_cs.
        string quyuID = Request["prov"] + "," + Request["city"];

        ipaddr = Request.ServerVariables["REMOTE_ADDR"]; 

        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        int vip = 0;

        // The new user's YX_SHE level comes from parameter row 1 (YX_UserVer).
        vip =System.Convert.ToInt32( SolsaLio_DB.Retint("Select YX_UserVer from YX_UserParameter where YX_ID=1"));

        // The password is cleaned, passed through newstr, then MD5-hashed.
        // HashPasswordForStoringInConfigFile returns uppercase hex, while insert_NTbbs stores the
        // same hash in lowercase.
        string passWord = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(this.ClearInputString(Request["vippassword"], Request["vippassword"].Length)), "md5");

        string strSql;       
        strSql = "insert into YX_UserInfo([YX_User],YX_UserPassWd,yx_nickname,yx_userpwdquestion,yx_useranswer,YX_UserEmail,YX_Area,YX_UserQQ,YX_SHE,yx_sf,yx_cs)values(@user,@password,@nickname,@question,@answer,@email,@area,@qq,@she,@sf,@cs)";
       
        SqlCommand sqlCom;
          
        sqlCom = new SqlCommand(strSql, Exsql.con);
        sqlCom.Parameters.AddWithValue("@user", this.ClearInputString(Request["vipname"], Request["vipname"].Length));
        sqlCom.Parameters.AddWithValue("@password", passWord);
        sqlCom.Parameters.AddWithValue("@nickname", this.ClearInputString(Request["nickname"], Request["nickname"].Length));
        sqlCom.Parameters.AddWithValue("@question", this.ClearInputString(Request["vippwdquestion"], Request["vippwdquestion"].Length));
        sqlCom.Parameters.AddWithValue("@answer", this.ClearInputString(Request["vippwdanswer"], Request["vippwdanswer"].Length));
        sqlCom.Parameters.AddWithValue("@email", this.ClearInputString(Request["vipemail"], Request["vipemail"].Length));
        sqlCom.Parameters.AddWithValue("@area", quyuID);
        sqlCom.Parameters.AddWithValue("@qq", this.ClearInputString(Request["vipqq"], Request["vipqq"].Length));
        sqlCom.Parameters.AddWithValue("@she", vip);
        sqlCom.Parameters.AddWithValue("@sf", Request["prov"]);
        sqlCom.Parameters.AddWithValue("@cs", Request["city"]);
        try
        {
            sqlCom.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            // A failed insert ends the response here, so nothing after VipReg in Reg runs.
            Response.Write("用户注册时出错！<br>" + ex.Message);
            Exsql.Close();
            Response.End();
        }

        Exsql.Close();

    }

    /// <summary>
    /// Reads the first YX_WebInfo row. CloseConnection makes closing the reader also close Exsql's
    /// connection. Mail is sent to "vipemail" only when YX_Send is 1 and a mail password is set.
    /// Send errors are swallowed so registration still finishes.
    /// </summary>
    private void SendEmail()
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br> " + ex.Message);
        }
        string strSql = "Select YX_Email,YX_Email_Server,YX_Email_User,YX_Email_Pwd,YX_Send,YX_WebName,YX_WebUrl,YX_regmailTitle,YX_regmail from YX_WebInfo";

        SqlCommand sqlCommand = new SqlCommand(strSql, Exsql.con);
        SqlDataReader dataReader = null;
        try
        {
          dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ex)
        {
            Response.Write("发送email时数据库查询出错！<br>" + ex.Message);
        }
        if (dataReader.Read())
        {
            if (Convert.ToInt32(dataReader["YX_Send"].ToString()) == 1)
            {
                SolsaLio_DB chopedb = new SolsaLio_DB();                   
                string mymail = dataReader["YX_Email"].ToString();            
                string title = chopedb.System_Title();
                string sltomail = Request["vipemail"];
                string mytomail = Request["vippemail"];
                string mailServer = dataReader["YX_Email_Server"].ToString();
                string mailname = dataReader["YX_Email_User"].ToString();
                string mailpwd = dataReader["YX_Email_Pwd"].ToString();
                string mailtitle = dataReader["YX_regmailTitle"].ToString();
                string mailtext = dataReader["YX_regmail"].ToString();
                if (mailpwd != "" && mailpwd != null)
                {
                    try
                    {
                        DrabeTraEmail.DrabeTramail eml = new DrabeTraEmail.DrabeTramail();
                        eml.sendmail(mailServer, mailname, mailpwd, sltomail, mailtitle, mailtext);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        dataReader.Close();
        dataReader.Dispose();             
    }
    /// <summary>
    /// The order is: email uniqueness, name uniqueness, user insert, optional forum account,
    /// optional mail, then redirect. Response.Redirect ends the request.
    /// </summary>
    protected void Reg()
    {
        
        if (IsAgainEmail(this.ClearInputString(Request["vipemail"], Request["vipemail"].Length)))
        {
            DrabeTra_fc.Show_Msg("提示：对不起！你所注册邮箱已经被使用，请你换一个邮箱!");
            Exsql.Close();
            Response.End();
        }

        if (!IsAgain(this.ClearInputString(Request["vipname"], Request["vipname"].Length)))
        {
            String username = this.ClearInputString(Request["vipname"], Request["vipname"].Length);
            VipReg();
            // The forum account is created only when YX_BBSOpen is non-zero and bbsopen equals 1.
            int j = Exsql.YX_Execint("Select YX_BBSOpen from YX_WebInfo");
            if (j != 0)
            {
                DrabeTra_CMS CH = new DrabeTra_CMS();
                int i = CH.bbsopen;
                if (i == 1)//判断BBS是否开启
                {
                   
                    insert_NTbbs();
                }
            }
            string sema = "select YX_Send from YX_WebInfo"; //是否开启邮件提醒
            string emtt = SolsaLio_DB.Retint(sema);
            string senemail = "select YX_SenderEmail from YX_UserParameter"; //是否开启用户注册邮件提醒
            string ttsem =SolsaLio_DB.Retint(senemail);
            // Both values are compared as strings, so mail goes out only when both settings read
            // exactly "1".
            if (ttsem=="1")
            {
                if (emtt=="1")
                {
                    SendEmail();
                }

            }

            Response.Redirect("../success.aspx?vipstr=" + username);
            
        }
        else
        {
            DrabeTra_fc.Show_Msg("提示：对不起！你所注册用户名已经被使用，请你换一个用户名!");
        }
       
    }    
    /// <summary>
    /// Null or empty input gives "". Otherwise the text is trimmed, cut to maxlength, and stripped
    /// of spaces, double quotes, &lt; and &gt;, then of single quotes. For example, " O'Ne
    /// &lt;b&gt; " becomes "ONeb".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();
        if (inputstring != null && inputstring != string.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength) inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");
                        continue;
                    case '\"':
                        retVal.Append("");
                        continue;
                    case '>':
                        retVal.Append("");
                        continue;
                    case '<':
                        retVal.Append("");
                        continue;
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }
            }
            retVal.Replace("'", "");
        }
        return retVal.ToString();
    }
    /// <summary>
    /// Creates the forum user, looks up its uid, adds the uid row to dnt_userfields and updates
    /// dnt_statistics. Any exception writes the message and ends the response. The connection is
    /// always closed in finally.
    /// </summary>
    private int insert_NTbbs()
    {
        int vip;
        try
        {
            Exsql.Open();
            string IpAddress = "";
            IpAddress  = Request.ServerVariables["REMOTE_ADDR"]; 

            string passWord = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(this.ClearInputString(Request["vippassword"], Request["vippassword"].Length)), "md5");
           
        // 插入NT的通行证表
           string str = "insert into DNT_users (username,password,groupid,regip,oltime,email,sigstatus,pmsound,showemail,newsletter,newpm,newpmcount,onlinestate) values (@username,@password,@groupid,@regip,@oltime,@email,@sigstatus,@pmsound,@showemail,@newsletter,@newpm,@newpmcount,@onlinestate)";
           SqlCommand mydn = new SqlCommand(str, Exsql.con);
           mydn.Parameters.Add(new SqlParameter("@username", SqlDbType.VarChar, 50));
           mydn.Parameters.Add(new SqlParameter("@password", SqlDbType.VarChar, 50));
           mydn.Parameters.Add(new SqlParameter("@groupid", SqlDbType.Int));
           mydn.Parameters.Add(new SqlParameter("@regip", SqlDbType.VarChar, 50));
           mydn.Parameters.Add(new SqlParameter("@oltime", SqlDbType.Int));
           mydn.Parameters.Add(new SqlParameter("@email", SqlDbType.VarChar, 50));
           mydn.Parameters.Add(new SqlParameter("@sigstatus", SqlDbType.Int));
           mydn.Parameters.Add(new SqlParameter("@pmsound", SqlDbType.VarChar, 50));
           mydn.Parameters.Add(new SqlParameter("@showemail", SqlDbType.Int));
           mydn.Parameters.Add(new SqlParameter("@newsletter", SqlDbType.Int));
           mydn.Parameters.Add(new SqlParameter("@newpm", SqlDbType.Int));
           mydn.Parameters.Add(new SqlParameter("@newpmcount", SqlDbType.Int));
           mydn.Parameters.Add(new SqlParameter("@onlinestate", SqlDbType.Int));
           mydn.Parameters["@username"].Value = Request["vipname"];
           mydn.Parameters["@password"].Value = passWord.ToLower();
           mydn.Parameters["@groupid"].Value = 10;
           mydn.Parameters["@regip"].Value = IpAddress;
           mydn.Parameters["@oltime"].Value = 3;
           mydn.Parameters["@email"].Value = Request["vipemail"];
           mydn.Parameters["@sigstatus"].Value = 1;
           mydn.Parameters["@pmsound"].Value = 1;
           mydn.Parameters["@showemail"].Value = 1;
           mydn.Parameters["@newsletter"].Value = 1;
           mydn.Parameters["@newpm"].Value = 0;
           mydn.Parameters["@newpmcount"].Value = 1;
           mydn.Parameters["@onlinestate"].Value = 1;
           mydn.ExecuteNonQuery();
           Exsql.Open();
        // 查询NT的UID

           SqlCommand uidCom = new SqlCommand("select uid from dnt_users where username=@username", Exsql.con);
           // This uses the same raw vipname as the insert above, so the lookup finds the row just
           // written. If the name repeats, ExecuteScalar returns the first uid.
           uidCom.Parameters.AddWithValue("@username", Request["vipname"]);
           vip = Convert.ToInt32(uidCom.ExecuteScalar());
           Exsql.Open();

           //插入NT的通行证扩展表
          
           string  str2 = "insert into dnt_userfields(uid) values(" + vip + ")";
           Exsql.YX_ExecSql(str2);
           Exsql.Open();

           //修改统计
          
           str2 = "update dnt_statistics set totalusers=totalusers+1,lastusername=@lastusername,lastuserid=" + vip + ",highestonlineusercount=2,highestonlineusertime=@highestonlineusertime";
           SqlCommand statCom = new SqlCommand(str2, Exsql.con);
           statCom.Parameters.AddWithValue("@lastusername", Request["vipname"]);
           statCom.Parameters.AddWithValue("@highestonlineusertime", System.DateTime.Now);
           statCom.ExecuteNonQuery();

           return 1;
        
        }
        catch (Exception exa)
        {
            
            Response.Write(exa.Message+"ss");
            Response.End();
            return -1;
        }
        finally
        {
            Exsql.Close();
        } 
    
    }
    /// <summary>
    /// More than 100 rows in yx_userinfo, that is 101 or more, shows the message and ends the
    /// response.
    /// </summary>
    public void checknum()
    {
        string str;
        str = "select count(*) from yx_userinfo";

            int num = 0;
            YX_sql exsql = new YX_sql();
            num = exsql.YX_Execint(str);
            if (num > 100)
            {
                DrabeTra_CMS.Show_Msg("你访问的网站使用的是下载版，限制注册会员数量为100个，请联系网站方到汇商官方购卖正式版本", "http://www.vendor-site.example");
                Response.End();
            }
        exsql.Close();
    }     
}
