/*
 * Runs a member-facing page for adding articles to a channel and managing the member's own
 * articles. On first load, Page_Load picks a mode from the YX_FS query value. "Admin" shows Panel2
 * and binds a paged grid through bind and datalistbind. "Del" removes one article and its static
 * HTML file, then redirects. Any other value shows the entry form in Panel1. Button1_Click saves a
 * new article, and genhtmlpage then renders static pages through SetHtml. Button2_Click runs bulk
 * actions, and Button3_Click searches. Every list query and bulk statement is limited to rows
 * whose yx_zuoze equals the current user's name.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///Admin_channel_YX_News 的类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class Admin_channel_YX_News : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState  {
        
        /// <summary>
        ///Profile 属性。
        ///</summary>
        protected global::PetShop.Model.ProfileCommon Profile {
            get {
                // The cast needs Context.Profile to be a PetShop.Model.ProfileCommon; any other
                // profile type makes this getter throw InvalidCastException.
                return ((global::PetShop.Model.ProfileCommon)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast needs the running application object to be global_asax; any other type
                // makes this getter throw InvalidCastException.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Shared helper used by Page_Load, bind and Ret_name, each of which calls Open and Close
        /// on it; SetHtml declares a local variable of the same name, which hides this field inside
        /// that method.
        /// </summary>
        private global::DrabeTra.YX_sql Exc_sql = new global::DrabeTra.YX_sql();
        
        /// <summary>
        /// Read from the query string when the page object is built. An absent YX_fla gives null,
        /// not "", but Convert.ToInt16 turns null into 0, so a missing flag and an empty one both
        /// select filter 0.
        /// </summary>
        private string YX_flag = global::System.Web.HttpContext.Current.Request.QueryString["YX_fla"];
        
        /// <summary>
        /// HttpRequest's indexer searches the query string, the form, cookies and server variables
        /// in turn. A missing value converts to 0; a non-numeric value throws FormatException, and
        /// a value outside the short range throws OverflowException, both while the page is being
        /// constructed.
        /// </summary>
        private int classid = global::System.Convert.ToInt16(global::System.Web.HttpContext.Current.Request["classroot"]);
        
        public int num;
        
        /// <summary>
        /// Filter code that bind and sic switch on: 0 lists all of the user's articles in the
        /// channel, 1 those with YX_NewsSH=0, 2 those with YX_NewsSH=1.
        /// </summary>
        private int fla;

        /// <summary>
        ///Head1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        ///top_vip1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::VipUser_Top_vip top_vip1;
        
        /// <summary>
        ///left_vip2 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::VipUser_Left_vip left_vip2;
        
        /// <summary>
        ///HyperLink1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
        
        /// <summary>
        ///HyperLink2 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.HyperLink HyperLink2;
        
        /// <summary>
        ///news 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::Admin_channel_Article_Classl news;
        
        /// <summary>
        ///CH2 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.TextBox CH2;
        
        /// <summary>
        ///RequiredFieldValidator1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        
        /// <summary>
        ///CH14 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox CH14;
        
        /// <summary>
        ///CH16 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox CH16;
        
        /// <summary>
        ///CH15 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox CH15;
        
        /// <summary>
        ///Checkbox2 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Checkbox2;
        
        /// <summary>
        ///imgUrl 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputText imgUrl;
        
        /// <summary>
        ///FreeTextBox1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.TextBox FreeTextBox1;
        
        /// <summary>
        ///CheckBox1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
        
        /// <summary>
        ///HiddenField1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
        
        /// <summary>
        ///Button1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Button Button1;
        
        /// <summary>
        ///Panel1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        /// <summary>
        ///c5hnews 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::Admin_channel_Article_Classl c5hnews;
        
        /// <summary>
        ///stat 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlSelect stat;
        
        /// <summary>
        ///sj 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.TextBox sj;
        
        /// <summary>
        ///Button3 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Button Button3;
        
        /// <summary>
        ///dg1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.DataGrid dg1;
        
        /// <summary>
        ///Label1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Label Label1;
        
        /// <summary>
        ///Label2 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Label Label2;
        
        /// <summary>
        ///start 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.HyperLink start;
        
        /// <summary>
        ///prev 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.HyperLink prev;
        
        /// <summary>
        ///next 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.HyperLink next;
        
        /// <summary>
        ///max 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.HyperLink max;
        
        /// <summary>
        ///iPage 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.DropDownList iPage;
        
        /// <summary>
        ///DropDownList1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        
        /// <summary>
        ///Button2 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Button Button2;
        
        /// <summary>
        ///Panel2 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.WebControls.Panel Panel2;
        
        /// <summary>
        ///form1 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        ///foot_vip3 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::VipUser_Foot_vip foot_vip3;
        
        /// <summary>
        ///Page_Load 方法。
        ///</summary>
        protected void Page_Load(object sender, global::System.EventArgs e) {
            
            
            // ChannelID goes through Convert.ToInt32, so only a number reaches the URL and a
            // missing value becomes 0; the two trailing empty-string concatenations add nothing.
            this.HyperLink1.NavigateUrl = (((("YX_News.aspx?YX_FS=Admin&ChannelID=" + global::System.Convert.ToInt32(this.Request["ChannelID"])) + "") 
                        + ""));

            
            // Without YX_FS the target request falls into the final else branch below, which shows
            // the entry form.
            this.HyperLink2.NavigateUrl = (((("YX_News.aspx?ChannelID=" + global::System.Convert.ToInt32(this.Request["ChannelID"])) + "") 
                        + ""));

            
            // The mode is chosen only on the first request; on postbacks the panels keep their
            // view-state visibility and the button handlers decide what is shown.
            if ((this.IsPostBack == false)) {
                
                
                // Keeps the raw ChannelID for the postback, where Button1_Click converts it with
                // Convert.ToInt16 and the success redirect reuses it.
                this.HiddenField1.Value = this.Request["ChannelID"];

                
                this.Exc_sql.Open();
                if ((this.Request.QueryString["YX_FS"] == "Admin"))
                {
                    this.Panel1.Visible = false;
                    this.Panel2.Visible = true;
                    // An empty YX_fla selects filter 0, and a missing one reaches the else branch,
                    // where Convert.ToInt16(null) also yields 0. For example, YX_fla=2 gives fla
                    // 2, so bind lists the user's rows with YX_NewsSH=1.
                    if ((this.YX_flag == ""))
                    {
                        this.fla = 0;
                    }
                    else
                    {
                        this.fla = global::System.Convert.ToInt16(this.YX_flag);
                    }
                    this.bind(this.fla);
                }
                else if ((this.Request.QueryString["YX_FS"] == "Del"))
                {
                    // The static file name is fetched before the row is deleted, and the file is
                    // removed only when the delete reports at least one affected row.
                    global::RALTAFEN.Pages.ArticleCMS CAticle = new global::RALTAFEN.Pages.ArticleCMS();
                    string htmlFile = CAticle.GetHtmlFileName(this.Request.QueryString["YX_MID"]);
                    this.Exc_sql.Open();
                    // Both parameters must match, so an ID that belongs to another author deletes
                    // nothing and leaves that author's HTML file in place.
                    System.Data.SqlClient.SqlCommand sql_Delete = new System.Data.SqlClient.SqlCommand("delete from YX_CmsArticle where YX_ID=@YX_ID and yx_zuoze=@yx_zuoze", this.Exc_sql.con);
                    // The ID goes through Convert.ToInt16, so an ID above 32767 throws
                    // OverflowException before the delete runs.
                    sql_Delete.Parameters.AddWithValue("@YX_ID", global::System.Convert.ToInt16(this.Request.QueryString["YX_MID"]));
                    sql_Delete.Parameters.AddWithValue("@yx_zuoze", this.top_vip1._username);
                    if (sql_Delete.ExecuteNonQuery() > 0)
                    {
                        CAticle.DelHtmlFile(htmlFile);
                    }
                    this.Exc_sql.Close();
                    // Response.Redirect with a single argument ends the current response, so
                    // nothing after this line runs for the Del request.
                    this.Response.Redirect(("YX_News.aspx?YX_FS=Admin&ChannelID=" + this.Request["ChannelID"]));
                }
                else
                {
                    
                    // Entry-form mode: only Panel1 is visible, and CheckBox1, which becomes
                    // YXNewsSH when saving, starts unchecked.
                    this.CheckBox1.Checked = false;
                    this.Panel2.Visible = false;
                    this.Panel1.Visible = true;
                }
            }
        }
        
        protected void Button1_Click(object sender, global::System.EventArgs e) {
            // Reads the posted classroot field directly. When it is absent it converts to 0, which
            // sends the user back with an alert asking for a category; Response.End stops the
            // request, so the save below is skipped.
            int IDChar = global::System.Convert.ToInt16(this.Request.Form["classroot"]);
            if ((IDChar == 0)) {
                this.Response.Write("<script>alert(\'请重新选择分类！\');history.back()</script>");
                this.Response.End();
            }
            // Only a category whose YX_Child is 0 may hold articles; any other category goes to
            // the alert in the else branch.
            if (this.Check_Class(IDChar)) {
                
                // The site-wide YX_ArticleNum value from YX_WebInfo becomes the new article's
                // starting YXViewNum.
                string pSql = "Select YX_ArticleNum from YX_WebInfo";
                int yx_view = global::System.Convert.ToInt16(global::DrabeTra.SolsaLio_DB.Retint(pSql));
                int IB = 0;
                int I = 0;
                int s14 = 0;
                int s16 = 0;
                int s15 = 0;
                // Each checkbox becomes a 0/1 flag. Note the crossed order: CH14 feeds YXStat1,
                // CH16 feeds YXStat2 and CH15 feeds YXStat3. Checkbox2 becomes YXShowPic and
                // CheckBox1 becomes YXNewsSH.
                if (this.CH14.Checked)
                {
                    s14 = 1;
                }
                if (this.CH16.Checked)
                {
                    s16 = 1;
                }
                if (this.CH15.Checked)
                {
                    s15 = 1;
                }
                if (this.Checkbox2.Checked)
                {
                    IB = 1;
                }
                else
                {
                    IB = 0;
                }
                if (this.CheckBox1.Checked)
                {
                    I = 1;
                }
                else
                {
                    I = 0;
                }
                global::DrabeTra.DrabeTra_cmsArticle Article = new global::DrabeTra.DrabeTra_cmsArticle();
                Article.YXnestitle = this.CH2.Text;
                // Parses the same form value that was checked above, so it is already known to be
                // a non-zero short.
                Article.YXnewsclass = ((short)(short.Parse(this.Request.Form["classroot"])));
                Article.YXNewsSH = I;
                Article.YXPicUrl = this.imgUrl.Value;
                Article.YXShowPic = IB;
                Article.YXStat1 = s14;
                Article.YXStat2 = s16;
                Article.YXStat3 = s15;
                Article.YXViewNum = yx_view;
                Article.YXContent1 = this.FreeTextBox1.Text;
                // The author name is decrypted from the CH_username value of the cookie named by
                // GetCookieName; a missing cookie throws NullReferenceException here. The Del
                // branch and Button2_Click match on top_vip1._username instead, so both sources
                // must give the same name for the author filters to find this row.
                Article.YXzuoze = global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString());
                Article.YXAddtime = global::System.DateTime.Now;
                // The channel comes from the hidden field filled on the first load, not from the
                // current request.
                Article.YXChannelID = ((int)(global::System.Convert.ToInt16(this.HiddenField1.Value)));
                
                Article.AddNews();
                
                // Runs after AddNews so the new row is already in the table when the channel's
                // rows with default_html=0 are rendered to static pages.
                this.genhtmlpage();

                // Passes the success message (added, awaiting administrator review) and the
                // entry-form URL for the same channel to Show_Msg.
                global::DrabeTra.DrabeTra_fc.Show_Msg("添加成功,等待管理员审核！","YX_News.aspx?ChannelID="+this.HiddenField1.Value);
            }
            else
            {
                // Non-leaf category: the alert tells the user to pick a lowest-level category, and
                // Response.End stops the request.
                this.Response.Write("<script>alert(\'不能在该根分类，它不是最底层的分类！请重新选择！\');history.back()</script>");
                this.Response.End();
            }
        }
        
        /// <summary>
        ///生成静态页面
        ///</summary>
        protected void genhtmlpage()
        {
            string sql = "";
            // Selects the channel's articles whose default_html is 0, joined to their category
            // row; ChannelID goes through Convert.ToInt32, so only a number enters the SQL text.
            sql = ("Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_" +
                    "Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_ChannelID=" + (global::System.Convert.ToInt32(this.Request["ChannelID"]) + " and c.default_html=0"));
            // The files are rendered before the flag update below, so the update marks the rows
            // that were just written out.
            SetHtml(sql);
            
            string sqls = "";
            // Marks the same set of rows (this channel, default_html=0) as generated so later
            // calls do not render them again.
            sqls = ("update YX_CMSArticle set default_html=1 where YX_ChannelID=" + (global::System.Convert.ToInt32(this.Request["ChannelID"]) + " and default_html=0"));
            global::DrabeTra.YX_sql Ex=new global::DrabeTra.YX_sql();
            Ex.YX_ExecSql(sqls);

            
        }
        
        /// <summary>
        ///分页生成静态
        ///</summary>
        private void SetHtml(string sql)
        {
            // The names do not match the contents: UpPage holds the article body (YX_Content) and
            // NextPage holds the add time (YX_Addtime).
            string Titlename = "";
            string UpPage = "";
            string NextPage = "";
            int readnum = 0;
            string yx_ID = "";
            int ctype = 0;
            // This local helper supplies the connection for the adapter and every reader in the
            // loop, and is closed once after the loop.
            global::DrabeTra.YX_sql Exc_sql = new global::DrabeTra.YX_sql();
            //实例化参数类
            global::RALTAFEN.Pages.ArticleCMS ArticleCMSModel = new global::RALTAFEN.Pages.ArticleCMS();
            global::DrabeTra.DrabeTra_CMS PubCMS = new global::DrabeTra.DrabeTra_CMS();
            System.Data.SqlClient.SqlDataAdapter cmdb = new System.Data.SqlClient.SqlDataAdapter(sql, Exc_sql.con);
            System.Data.DataSet dsb = new System.Data.DataSet();
            // SqlDataAdapter.Fill opens a closed connection itself and closes it again, so the
            // rows load here whatever state the helper's connection is in.
            cmdb.Fill(dsb, "SetMod");
            //取得记录集
            System.Data.DataTable dt_yx = dsb.Tables["SetMod"];
            string sqlPage = "";
            string ret_pagestr = "";
            //循环记录
            for (int i = 0; (i < dt_yx.Rows.Count); i = (i + 1))
            {
                //读取数据
                System.Data.DataRow dr_yx = dt_yx.Rows[i];
                Titlename = dr_yx["YX_NewsTitle"].ToString();
                UpPage = dr_yx["YX_Content"].ToString();
                NextPage = dr_yx["YX_Addtime"].ToString();
                readnum = global::System.Convert.ToInt32(dr_yx["YX_ViewNum"]);
                yx_ID = dr_yx["YX_ID"].ToString();
                ctype = global::System.Convert.ToInt32(dr_yx["YX_newsClass"]);
                string templets = "";
                System.Text.StringBuilder ASB = new System.Text.StringBuilder();
                //得到模板
                templets = ArticleCMSModel.GetArticleMob("ArticleContent", global::System.Convert.ToInt32(this.Request["ChannelID"]), ArticleCMSModel.TemplateID());
                templets = ArticleCMSModel.GetUserTag(templets);
                //转换
                templets = ArticleCMSModel.ReplaceHtmlTag(templets);
                templets = ArticleCMSModel.GetStaticTag(templets);
                //取类别名称
                string pSql = (("select yx_classname,yx_channelclass from YX_Article_CMSClass where  yx_id=" + ctype) + "");
                System.Data.SqlClient.SqlDataReader dr;
                dr = Exc_sql.Re_dr(pSql);
                string newClass = "";
                string yx_channelclass = "";
                if (dr.Read())
                {
                    yx_channelclass = dr["yx_channelclass"].ToString();
                    newClass = dr["yx_classname"].ToString();
                }
                dr.Close();
                //取超链接目录
                pSql = "select yx_channeldir from YX_Channel where yx_id=" + "'" + yx_channelclass + "'";
                dr = Exc_sql.Re_dr(pSql);
                if (dr.Read())
                {
                    // When the channel is found, the plain category name becomes a link to that
                    // channel directory's ArticleList.aspx with Flag=1 and ClassId set to the
                    // article's category; otherwise the plain name is kept.
                    newClass = (((((((("<a href=../" + dr["yx_channeldir"].ToString()) + "/ArticleList.aspx?Flag=1&" +
                                "ClassId=") + ctype) + " target=_blank>") + newClass) + "</a>")));
                }
                dr.Close();

                //替换内容
                templets = templets.Replace("{$News_title$}", Titlename);
                templets = templets.Replace("{$News_Addtime$}", NextPage);
                templets = templets.Replace("{$News_ReadNums$}", readnum.ToString());
                templets = templets.Replace("{$News_Content$}", UpPage);
                templets = templets.Replace("{$News_ID$}", yx_ID);
                templets = templets.Replace("{$News_newtitle$}", newClass);

                // This second pass of tag expansion runs after the placeholders are filled, so it
                // also processes tags that appear inside the inserted title, body or category
                // link.
                templets = PubCMS.GetUserTag(templets);
                //转换
                templets = PubCMS.ReplaceHtmlTag(templets);
                templets = PubCMS.GetStaticTag(templets);
                //取前一条信息
                sqlPage = ("select top 1 c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,a.yx_classname,c.YX_newsClass from  YX_CmsArticle as c inner join YX_Artic" +
                        "le_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_NewsSH=1 and c.YX_ID<" + (global::System.Convert.ToInt32(yx_ID) + (" and c.YX_newsClass=" + (ctype + " order by c.YX_ID desc"))));
                dr = Exc_sql.Re_dr(sqlPage);
                if (dr.Read())
                {
                    // Builds the link from Hope_SitUrl plus the same file-name rule used when
                    // saving. The add time formatted as ss-mm-hh-dd-MM with the dashes removed,
                    // followed by the ID, gives the name; for example 14:05:09 on 23 March with ID
                    // 57 gives 090502230357.htm, because hh is the 12-hour hour and no year is
                    // included. dr[1] is YX_NewsTitle, cut by newstr to 18 and followed by "...".
                    ret_pagestr = (("上一条：<a href=" + PubCMS.Hope_SitUrl + ("Html\\" 
                                    + (global::System.Convert.ToDateTime(dr["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") 
                                    + (dr["YX_ID"] + (".htm>" + (DrabeTra.DrabeTra_fc.newstr(dr[1].ToString(), 18) + "...</a>")))))));
                }
                else
                {
                    ret_pagestr = "上一条没有了。";
                }
                templets = templets.Replace("{$Show_PrvTitle$}", ret_pagestr);
                dr.Close();

                //取下一条信息
                sqlPage = ("select top 1 c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,c.YX_newsClass,a.yx_classname from  YX_CmsArticle as c inner join YX_" +
                        "Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_NewsSH=1 and c.YX_ID>" + (global::System.Convert.ToInt32(yx_ID) + (" and c.YX_newsClass=" + (ctype + " order by c.YX_ID asc"))));
                dr = Exc_sql.Re_dr(sqlPage);
                if (dr.Read())
                {
                    ret_pagestr = (("下一条：<a href=" + PubCMS.Hope_SitUrl + ("Html\\" 
                                    + (global::System.Convert.ToDateTime(dr["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") 
                                    + (dr["YX_ID"] + (".htm>" + (DrabeTra.DrabeTra_fc.newstr(dr[1].ToString(), 18) + "...</a>")))))));
                }
                else
                {
                    ret_pagestr = "下一条没有了。";
                }
                templets = templets.Replace("{$Show_NextTitle$}", ret_pagestr);
                dr.Close();
                dr.Dispose();

                //存入新生成的语句
                ASB.Append(templets);

                //替换模版中类名等
                ASB.Replace("{$Hope_Skin$}", ArticleCMSModel.SitSkinName());
                // The on-disk path is the application root plus Html and the same
                // seconds-to-month-plus-ID name, so the prev/next links and Ret_url point at the
                // files written here.
                string htmlname = ("" + (global::System.Web.HttpContext.Current.Server.MapPath("~") + ("/Html\\" + (global::System.Convert.ToDateTime(dr_yx["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + (dr_yx["YX_ID"] + ".htm")))));
                PubCMS.SetHtml(ASB, htmlname);
            }
            //释放资源
            Exc_sql.Close();
        }
        
        /// <summary>
        ///处理字符串
        ///</summary>
        public string cutstr(string str)
        {
            // Drops the last character; for example "1,2,3," becomes "1,2,3". An empty string
            // gives d = -1, and Substring then throws ArgumentOutOfRangeException.
            int d = (str.Length - 1);
            string reStr = "";
            reStr = str.Substring(0, d);
            return reStr;
        }
        
        /// <summary>
        ///检查节点是否是最底层的分类，返回值为true为最底层，反之则不是
        ///</summary>
        private bool Check_Class(int YX_ID)
        {            
            // The category must exist. With no matching row, Rows[0] below throws instead of
            // returning a result.
            string pSql = (("select * from YX_Article_CMSClass where YX_ID=" + (YX_ID + "")));
            global::DrabeTra.SolsaLio_DB dbss=new global::DrabeTra.SolsaLio_DB();
            System.Data.DataSet ds = dbss.Db_ds(pSql,"isdel");
            // YX_Child 0 means the category has no children, which is the only case that returns
            // true.
            int child = global::System.Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_Child"]);
            if (child != 0)
            {
                return false;
            }
            return true;
        }
        
        private void bind(int flag)
        {
            int ChannelID = 0;
            // A missing ChannelID leaves 0; a present one must fit a short, or Convert.ToInt16
            // throws, and the catch below writes the message into the page.
            if (this.Request["ChannelID"] != null)
            {
                ChannelID = global::System.Convert.ToInt16(this.Request["ChannelID"]);
            }
            string sql = "";
            try
            {
                this.Exc_sql.Open();
                switch (flag)
                {
                    case 0:
                        
                        // The decrypted author name has single quotes doubled, so a name such as
                        // O'Neil stays inside the SQL string literal.
                        sql = (("select * from YX_CmsArticle where YX_ChannelID=" + (ChannelID + (" and yx_zuoze=\'" + (global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()).Replace("'", "''") + "\' order by YX_ID desc")))) 
                                    + "");

                        break;

                    case 1:
                        
                        sql = (("select * from YX_CmsArticle where YX_ChannelID=" + (ChannelID + (" and YX_NewsSH=0 and yx_zuoze=\'" + (global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()).Replace("'", "''") + "\' order by YX_ID desc")))) 
                                    + "");

                        break;
                    case 2:
                        
                        sql = (("select * from YX_CmsArticle where YX_ChannelID=" 
                                    + (ChannelID + (" and YX_NewsSH=1 and yx_zuoze=\'" 
                                    + (global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()).Replace("'", "''") + "\' order by YX_ID desc")))) 
                                    + "");

                        break;
                    // Flag values other than 0, 1 and 2 leave sql as an empty string for Db_ds.
                    default:
                        
                        break;
                }

                global::DrabeTra.SolsaLio_DB dbss = new global::DrabeTra.SolsaLio_DB();
                // The table name "YX_CmsArticle" must match the name datalistbind reads from the
                // DataSet.
                System.Data.DataSet ds = dbss.Db_ds(sql, "YX_CmsArticle");

                this.dg1.DataSource = this.datalistbind(ds);
                this.dg1.DataBind();
            }
            catch (global::System.Exception ex)
            {
                // Any failure while querying or binding is written into the response as plain
                // text, and the finally block still closes the shared helper.
                this.Response.Write(ex.Message);
            }
            finally
            {
                this.Exc_sql.Close();
            }
        }
        
        private global::System.Web.UI.WebControls.PagedDataSource datalistbind(System.Data.DataSet dst)
        {
            global::System.Web.UI.WebControls.PagedDataSource objPds = new global::System.Web.UI.WebControls.PagedDataSource();
            // Reads the table by the name "YX_CmsArticle", which bind and Button3_Click both use;
            // sic uses "CmsArticle" and builds its own paged source instead.
            objPds.DataSource = dst.Tables["YX_CmsArticle"].DefaultView;
            objPds.AllowPaging = true;
            // With 20 rows a page, 45 rows give PageCount 3, and the last page holds rows 41 to
            // 45.
            objPds.PageSize = 20;


            
            int CurPage;
            if ((this.Request["iPage"] != null))
            {
                // The 1-based page number from the request becomes the 0-based CurrentPageIndex
                // below; for example iPage=3 gives index 2, which covers rows 41 to 60.
                CurPage = global::System.Convert.ToInt32(this.Request["iPage"]);
            }
            else
            {
                CurPage = 1;
            }


            objPds.CurrentPageIndex = (CurPage - 1);

            
            this.Label1.Text = (((("当前页：第" + CurPage.ToString()) 
                            + ("/" + (objPds.PageCount + "页")))));


            
            this.Label2.Text = (((("共有" + (objPds.DataSourceCount + "条记录\u3000")) 
                            + (objPds.PageSize + "/页"))));
            // prev is set only when the current page is not the first, so on page 1 the link keeps
            // whatever NavigateUrl it already had.
            if ((objPds.IsFirstPage != true))
            {
                // Every paging link carries YX_fla, classroot, YX_FS and ChannelID, so the next
                // request rebuilds the same filter and mode.
                this.prev.NavigateUrl = (((((((((this.Request.CurrentExecutionFilePath + "?iPage=") 
                                + (global::System.Convert.ToInt32(CurPage) - 1) 
                                + ("&YX_fla=" 
                                + (this.YX_flag 
                                + ("&classroot=" 
                                + (this.classid 
                                + ("&YX_FS=" 
                                + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + ""))))))))))))))));
            }

            
            this.start.NavigateUrl = (((((((((this.Request.CurrentExecutionFilePath + "?iPage=1&YX_fla=") 
                            + (this.YX_flag 
                            + ("&classroot=" 
                            + (this.classid 
                            + ("&YX_FS=" 
                            + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + "")))))))))) 
                        + "")))));
            if ((objPds.IsLastPage != true))
            {
                // The lower-case "ipage" still works, because HttpRequest's query string and form
                // lookups ignore case.
                this.next.NavigateUrl = (((((((((this.Request.CurrentExecutionFilePath + "?ipage=") 
                                + (global::System.Convert.ToInt32(CurPage) + 1) 
                                + ("&YX_fla=" 
                                + (this.YX_flag 
                                + ("&classroot=" 
                                + (this.classid 
                                + ("&YX_FS=" 
                                + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + ""))))))))))))))));
            }

            
            this.max.NavigateUrl = (((((((((this.Request.CurrentExecutionFilePath + "?iPage=") 
                            + (objPds.PageCount 
                            + ("&YX_fla=" 
                            + (this.YX_flag 
                            + ("&classroot=" 
                            + (this.classid 
                            + ("&YX_FS=" 
                            + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + "")))))))))))) 
                        + "")))));


            int i;
            if ((this.IsPostBack == false))
            {
                // Adds one item per page (text "N页", value N) only on the first request; on
                // postbacks the list comes from view state, so items are not added twice.
                for (i = 1; (i < (objPds.PageCount + 1)); i = (i + 1))
                {
                    this.iPage.Items.Add(new global::System.Web.UI.WebControls.ListItem((i.ToString() + "页"), i.ToString()));
                }
            }
            
            return objPds;
        }
        
        /// <summary>
        /// Rebuilds the same list as bind, but takes the page number from the iPage drop-down's
        /// SelectedValue instead of the request, and binds dg1 directly without a try/catch or the
        /// shared helper.
        /// </summary>
        protected void sic(object sender, System.EventArgs e)
        {
            int ChannelID = 0;
            if ((this.Request["ChannelID"] != null))
            {
                ChannelID = global::System.Convert.ToInt16(this.Request["ChannelID"]);
            }
            string sql = "";
            if ((this.YX_flag == ""))
            {
                this.fla = 0;
            }
            else
            {
                this.fla = global::System.Convert.ToInt16(this.YX_flag);
            }
            // Uses the same filter codes as bind: 0 for all of the user's rows, 1 for YX_NewsSH=0
            // and 2 for YX_NewsSH=1; other codes leave sql empty.
            switch (this.fla)
            {
                case 0:
                    
                    sql = (("select * from YX_CmsArticle where YX_ChannelID=" 
                                + (ChannelID + (" and yx_zuoze=\'" 
                                + (global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()).Replace("'", "''") + "\' order by YX_ID desc")))) 
                                + "");

                    break;

                case 1:
                    
                    sql = (("select * from YX_CmsArticle where YX_ChannelID=" + (ChannelID + (" and YX_NewsSH=0 and yx_zuoze=\'" + (global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()).Replace("'", "''") + "\' order by YX_ID desc")))) 
                                + "");
                    break;
                case 2:
                    
                    sql = (("select * from YX_CmsArticle where YX_ChannelID=" 
                                + (ChannelID + (" and YX_NewsSH=1 and yx_zuoze=\'" 
                                + (global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()).Replace("'", "''") + "\' order by YX_ID desc")))) 
                                + "");
                    break;
                default:
                    
                    break;
            }
            global::DrabeTra.SolsaLio_DB dbss = new global::DrabeTra.SolsaLio_DB();
            System.Data.DataSet ds = dbss.Db_ds(sql,"CmsArticle");
            global::System.Web.UI.WebControls.PagedDataSource pds = new global::System.Web.UI.WebControls.PagedDataSource();
            pds.DataSource = ds.Tables["CmsArticle"].DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = 20;


            int CurPage;
            if ((this.iPage.SelectedValue != null))
            {
                // The selected value is the 1-based page number stored in each item; for example
                // "3" shows rows 41 to 60.
                CurPage = global::System.Convert.ToInt32(this.iPage.SelectedValue);
            }
            else
            {
                CurPage = 1;
            }
            pds.CurrentPageIndex = (CurPage - 1);


            this.Label1.Text = (((("当前页：第" + CurPage.ToString()) 
                            + ("/" + (pds.PageCount + "页")))));


            this.Label2.Text = (((("共有" + (pds.DataSourceCount + "条记录\u3000")) 
                            + (pds.PageSize + "/页"))));
            if ((pds.IsFirstPage != true))
            {
                this.prev.NavigateUrl = (((((((((this.Request.CurrentExecutionFilePath + "?iPage=") 
                                + (global::System.Convert.ToInt32(CurPage) - 1) 
                                + ("&YX_fla=" 
                                + (this.YX_flag 
                                + ("&classroot=" 
                                + (this.classid 
                                + ("&YX_FS=" 
                                + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + ""))))))))))))))));
            }
            this.start.NavigateUrl = (((((((((this.Request.CurrentExecutionFilePath + "?iPage=1&YX_fla=") 
                            + (this.YX_flag 
                            + ("&classroot=" 
                            + (this.classid 
                            + ("&YX_FS=" 
                            + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + "")))))))))) 
                        + "")))));
            if ((pds.IsLastPage != true))
            {
                // Like the other paging links, the next link repeats the current filter parameters
                // so a later load via Page_Load shows the same list.
                this.next.NavigateUrl = (((((((((this.Request.CurrentExecutionFilePath + "?ipage=") 
                                + (global::System.Convert.ToInt32(CurPage) + 1) 
                                + ("&YX_fla=" 
                                + (this.YX_flag 
                                + ("&classroot=" 
                                + (this.classid 
                                + ("&YX_FS=" 
                                + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + ""))))))))))))))));
            }

            this.max.NavigateUrl = (((((((((this.Request.CurrentExecutionFilePath + "?iPage=") 
                            + (pds.PageCount 
                            + ("&YX_fla=" 
                            + (this.YX_flag 
                            + ("&classroot=" 
                            + (this.classid 
                            + ("&YX_FS=" 
                            + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + "")))))))))))) 
                        + "")))));


            int i;
            if ((this.IsPostBack == false))
            {
                for (i = 1; (i < (pds.PageCount + 1)); i = (i + 1))
                {
                    this.iPage.Items.Add(new global::System.Web.UI.WebControls.ListItem((i.ToString() + "页"), i.ToString()));
                }
            }

            this.dg1.DataSource = pds;
            this.dg1.DataBind();
        }
        
        public string Ret_name(int YX_ID)
        {
            string rStr = "";
            try
            {
                // Opens the shared helper for the Re_dr overload that takes an ID and a table
                // name; with no matching row the method returns an empty string.
                this.Exc_sql.Open();
                System.Data.SqlClient.SqlDataReader dr;
                dr = this.Exc_sql.Re_dr(YX_ID, "YX_Article_CMSClass");
                if (dr.Read())
                {
                    rStr = dr["YX_ClassName"].ToString();
                }
                dr.Close();
            }
            catch (global::System.Exception ex)
            {
                // Errors are written into the response and an empty string is returned; the
                // finally block closes the helper in both cases.
                this.Response.Write(ex.Message);
            }
            finally
            {
                this.Exc_sql.Close();
            }
            return rStr;
        }
        
        public string Ret_url(int YX_ID, string date)
        {
            string Str = "";
            try
            {
                // Builds a relative link two folders up into Html using the same name rule as
                // SetHtml; for example ID 57 added at 14:05:09 on 23 March gives
                // ../../Html/090502230357.htm.
                Str = ("../../Html/" + (global::System.Convert.ToDateTime(date).ToString("ss-mm-hh-dd-MM").Replace("-", "") + (YX_ID + ".htm")));
            }
            catch(global::System.Exception ex)
            {
                // If the date text does not convert, the message is written to the page and an
                // empty string is returned.
                this.Response.Write(ex.Message);
            }
            return Str;
        }
        
        public string Ret_stat(int bs, string str)
        {
            string Str = "";
            // A value of 1 wraps the text in a red span; any other value wraps it in a grey span.
            // The text is inserted as given.
            if ((bs == 1))
            {
                Str = ("<span style=\'color:red\'>" + (str + "</span>"));
            }
            else
            {
                Str = ("<span style=\'color:#cccccc\'>" + (str + "</span>"));
            }
            return Str;
        }
        
        protected void dg1_ItemDataBound(object sender, global::System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so they keep their own styling.
            if ((e.Item.ItemIndex == -1))
            {
                return;
            }
            e.Item.Attributes.Add("bgcolor", "#F6F6F6");
            e.Item.Attributes.Add("style", "cursor:hand");
            // The attribute is rendered as key="value", so this key-and-value pair comes out as
            // onMouseOver=this.style.backgroundColor="#EDEBEF", a script that recolours the row on
            // hover.
            e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
            e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
        }
        
        protected void Button2_Click(object sender, global::System.EventArgs e)
        {
            global::RALTAFEN.Pages.ArticleCMS Articlepages = new global::RALTAFEN.Pages.ArticleCMS();
            global::DrabeTra.YX_sql TSQL = new global::DrabeTra.YX_sql();
            TSQL.Open();
            string bs = this.DropDownList1.SelectedValue;
            // Checkboxes posted under the same name YX_CH arrive as one comma-separated string;
            // the value is null when none were posted, which leads to the "please select an item"
            // message at the end.
            string nnn = this.Request.Form["YX_CH"];
            string sql = "";
            // Only the current member's own articles are touched.
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("", TSQL.con);
            // The parameter is added once and reused by every command text assigned to cmd below,
            // including each count query and the final statement.
            cmd.Parameters.AddWithValue("@yx_zuoze", this.top_vip1._username);
            if ((nnn != null))
            {
                global::System.Collections.Generic.List<string> idList = new global::System.Collections.Generic.List<string>();
                // Keeps only the parts that parse as integers; for example "12, 7,x" becomes
                // "12,7", so only digits and commas reach the IN lists below.
                foreach (string idPart in nnn.Split(','))
                {
                    int idNumber;
                    if (int.TryParse(idPart.Trim(), out idNumber))
                    {
                        idList.Add(idNumber.ToString());
                    }
                }
                nnn = string.Join(",", idList.ToArray());
                
                if ((bs == "0")) {
                    sql = ("update YX_CmsArticle set YX_NewsSH=1 where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "1"))
                {
                    // For each selected ID, the count query confirms the row belongs to the
                    // current user before its static file is removed; rows of other authors keep
                    // their files, and the delete below skips them too.
                    string[] id_value=nnn.Split(',');
                    for(int a=0;a<id_value.Length;a++)
                    {
                        cmd.CommandText = "select count(*) from YX_CmsArticle where YX_ID=" + id_value[a] + " and yx_zuoze=@yx_zuoze";
                        if (global::System.Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            Articlepages.DelHtmlFile(Articlepages.GetHtmlFileName(id_value[a]));
                        }
                    }
                    sql = ("delete from  YX_CmsArticle where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "10"))
                {
                    sql = ("update YX_CmsArticle set YX_NewsSH=0 where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "6"))
                {
                    sql = ("update YX_CmsArticle set YX_Stat3=1 where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "7"))
                {
                    sql = ("update YX_CmsArticle set YX_Stat3=0 where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "4"))
                {
                    sql = ("update YX_CmsArticle set YX_Stat1=1 where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "5"))
                {
                    sql = ("update YX_CmsArticle set YX_Stat1=0 where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "2"))
                {
                    sql = ("update YX_CmsArticle set YX_Stat2=1 where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "3"))
                {
                    sql = ("update YX_CmsArticle set YX_Stat2=0 where YX_ID in (" + (nnn + ")"));
                }
                else if ((bs == "8"))
                {
                    // Action 8 ignores the selected IDs. It removes the static files of all the
                    // user's articles in the channel, then deletes those rows; the author filter
                    // is appended to the delete at the shared step below.
                    sql=("select * from YX_CmsArticle where YX_ChannelID=" + global::System.Convert.ToInt32(this.Request["ChannelID"]));
                    System.Data.SqlClient.SqlDataReader dr;
                    cmd.CommandText = sql + " and yx_zuoze=@yx_zuoze";
                    dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        Articlepages.DelHtmlFile(Articlepages.GetHtmlFileName(dr["YX_ID"].ToString()));
                    }
                    dr.Close();
                    sql = ("delete from YX_CmsArticle where YX_ChannelID=" + global::System.Convert.ToInt32(this.Request["ChannelID"]));
                }
                else if ((bs == "9"))
                {
                    // Action 9 sets YX_NewsSH=1 on the whole channel, again limited to the user's
                    // rows by the appended filter; like action 8, it still needs at least one
                    // posted checkbox to get here.
                    sql = ("update YX_CmsArticle set YX_NewsSH=1 where YX_ChannelID=" + global::System.Convert.ToInt32(this.Request["ChannelID"]));
                }
                // Every action's SQL ends in a WHERE clause, so appending the author condition
                // restricts each update or delete to the current user's rows.
                cmd.CommandText = sql + " and yx_zuoze=@yx_zuoze";
                cmd.ExecuteNonQuery();
                string msg = "操作成功";
                // Returns to page 1 of the list, keeping the flag, category, mode and channel from
                // the current request.
                string URL = ((this.Request.CurrentExecutionFilePath + ("?iPage=1&YX_fla=" + (this.YX_flag + ("&classroot=" + (this.classid + ("&YX_FS=" + (this.Request.QueryString["YX_FS"] + ("&ChannelID=" + (this.Request["ChannelID"] + ""))))))))));


                global::DrabeTra.DrabeTra_fc.Show_Msg(msg, URL);
            }
            else
            {
                global::DrabeTra.DrabeTra_fc.Show_Msg("请选择项");
            }
            TSQL.Close();
        }
        
        protected void Button3_Click(object sender, global::System.EventArgs e)
        {
            // A search always shows the list panel, whatever mode the page was in.
            this.Panel1.Visible = false;
            this.Panel2.Visible = true;
            string sql = "";
            string str = "";
            int Channelclass = global::System.Convert.ToInt16(Request["classroot"]);
            // The stat choice adds at most one condition: 1 adds none, 2 adds yx_stat1=1, 3 adds
            // yx_stat2=1, 4 adds yx_stat3=1 and 5 adds yx_newssh=1.
            switch (this.stat.Value)
            {
                case "1":
                    
                    str = "";
                    break;
                case "2":
                    str = " and yx_stat1=1";
                    break;
                case "3":
                    str = " and yx_stat2=1";
                    break;
                case "4":
                    str = " and yx_stat3=1";
                    break;
                case "5":
                    str = " and yx_newssh=1";
                    break;
                default:
                    break;
            }
            if ((this.sj.Text != ""))
            {
                
                // Single quotes in the search text are doubled to keep it inside the literal; %
                // and _ typed by the user still act as LIKE wildcards.
                str = (str + (" and yx_newstitle like \'%" + (this.sj.Text.Replace("'", "''") + "%\'")));
            }
            // A classroot of 0 searches all of the user's categories in the channel; otherwise
            // YX_NewsClass must equal classid, which was read from the same request key when the
            // page was built.
            if ((Channelclass == 0))
            {
                
                sql = (("select * from YX_CmsArticle where YX_ChannelID=" + (global::System.Convert.ToInt16(this.Request["ChannelID"]) + (str + (" and yx_zuoze=\'" 
                                + (global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()).Replace("'", "''") + "\' order by YX_ID desc"))))) 
                            + "");

            }
            else
            {
                
                sql = (("select * from YX_CmsArticle where YX_ChannelID=" + (global::System.Convert.ToInt16(this.Request["ChannelID"]) + (" and YX_NewsClass=" + (this.classid 
                                + (str + (" and yx_zuoze=\'" + (global::RALTAFEN.ProductPages.ProductCMS.Decrypt(this.Request.Cookies[global::RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()).Replace("'", "''") + "\' order by YX_ID desc"))))))) 
                            + "");
            }
            
            global::DrabeTra.SolsaLio_DB dbss = new global::DrabeTra.SolsaLio_DB();
            System.Data.DataSet ds = dbss.Db_ds(sql, "YX_CmsArticle");

            // datalistbind reads iPage from the request, so the search results open on whatever
            // page number that request carries, or on page 1 when it carries none.
            this.dg1.DataSource = this.datalistbind(ds);
            this.dg1.DataBind();
        }
    }
}

#pragma warning restore 1591
