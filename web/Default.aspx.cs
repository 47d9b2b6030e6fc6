using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Text;
using Discuz.Entity;
using Discuz.Forum;
using Discuz.Config;
using System.Data.SqlClient;
using RALTAFEN.ProductPages;
using RALTAFEN.Pages;


public partial class _Default : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
       

        #region 域名验证部分
        string _domainname = "";
        DrabeTra_CMS chscn = new DrabeTra_CMS();
        _domainname = Request.Url.ToString();
        string[] domainnameurl = _domainname.Split('.');
        string uri = domainnameurl[0].Replace("http://", "");
        string[] www = chscn.Hope_Sitwww.Split('.');
        string wwws = www[1].Replace("http://", "");

        if (chscn.DomainName == "1" && _domainname.Substring(7,3) != "www"&& uri!=wwws)
        {
            Response.Redirect("http://" + Request.Url.Host.ToString() + "/index.aspx");
        }
        #endregion
        #region 退出登陆

        if (Request.Params["Flag"] == "LoginOut" && Request.Cookies[ProductCMS.GetCookieName()] != null)
        {
            DrabeTra_CMS hc = new DrabeTra_CMS();

            HttpCookie getCookie = new HttpCookie(ProductCMS.GetCookieName());//获取对应的cookie对象
            getCookie.Values.Clear();//清除所有值
            getCookie.Expires = System.DateTime.Now.AddYears(-1);//设置过期时间
            HttpContext.Current.Response.AppendCookie(getCookie);
            int Flag = hc.bbsopen;
            if (Flag == 1)
            {
                if (Request.Cookies["dnt"] != null)
                {
                    Discuz.Forum.Users.UpdateOnlineTime(Convert.ToInt32(Request.Cookies["dnt"].Values["userid"]));//更新在线时间
                    OnlineUsers.DeleteRows(Convert.ToInt32(Request.Cookies["dnt"].Values["userid"]));
                }
                ForumUtils.ClearUserCookie();  //退出登陆后清除cookie
            }


        }
        #endregion


        //资源管理变量...
        if (!IsPostBack)
        {

            #region 投票部分
            if (Request.Params["inves_radio"] != null)
            {
                Exsql.Open();
                string shitsql = "update YX_Inves set YX_OkNum=YX_OkNum+1 where YX_ID=" + Convert.ToInt16(Request.Params["inves_radio"]);
                Exsql.Executesql(shitsql);
                DrabeTra_fc.Show_Msg("感谢你的投票反馈！", "Default.aspx");
            }


            if (Request["flag"] == "login")
            {
                string yxusername = Request["Yx_vipName"];
                Response.End();
            }
            Exsql.Open();
            string newsql = "select * from yx_inves";
            SqlDataReader dr = Exsql.Re_dr(newsql);
            string pri = "<table>";
            if (dr.Read())
            {
                pri += "<tr><td><input name=inves_radio type=radio checked value=" + dr["yx_id"].ToString() + ">" + dr["yx_invesname"].ToString() + "</td></tr>";
            }

            while (dr.Read())
            {
                pri += "<tr><td><input name=inves_radio type=radio value=" + dr["yx_id"].ToString() + ">" + dr["yx_invesname"].ToString() + "</td></tr>";
            }
            pri += "</table>";
            dr.Close();
            Exsql.Close();

            #endregion
            string str = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS cscn = new DrabeTra_CMS();
            ArticleCMS acscn = new ArticleCMS();
            str = cscn.GetAllTag("default");
            str = cscn.GetStaticTag(str);
            str = cscn.GetUserTag(str);
            str = cscn.ReplaceHtmlTag(str);
            str = acscn.ReplaceHtmlTag(str);
            str = acscn.GetUserTag(str);
            str = acscn.ReplaceHtmlTag(str);
            str = str.Replace("{$Hope_Inves$}", pri);
            sb.Append(str);
            sb.Replace("{$Hope_Skin$}", cscn.SitSkinName());
            Response.Write(sb.ToString());
        }
    }
}
