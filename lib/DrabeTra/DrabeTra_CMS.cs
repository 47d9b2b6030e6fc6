using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace DrabeTra
{
    /// <summary>
    /// The template engine. A page template is the YX_CMSModel row of its name in the active template
    /// set (the YX_Template row with yx_template_selectedflag=1); fragments are the YX_ModCms rows of
    /// that set, each named by the tag it stands for ({$Hope_Top$}); site values come from YX_WebInfo.
    /// Tags: {$Name$} for site values, fragments and the page's own placeholders, and
    /// {#Function*a,b,...#} for the lists below (the dynamic labels of yx_labewrite name them).
    /// </summary>
    public class DrabeTra_CMS
    {
        /// <summary>Class whose products or articles the list tags show; 0 takes ClassID (or type) from the request.</summary>
        public int _ClassID;
        private DataRow web;
        private int tid = -1;
        private DataTable mods;

        #region site values
        private string W(string column)
        {
            if (web == null)
            {
                DataTable t = YX_sql.Table("select top 1 * from YX_WebInfo order by YX_ID");
                web = t.Rows.Count > 0 ? t.Rows[0] : t.NewRow();
            }
            return Convert.ToString(web[column]);
        }

        /// <summary>The site's address with a closing slash (YX_WebInfo.YX_WebUrl).</summary>
        public string Hope_SitUrl { get { string u = W("YX_WebUrl"); return u.EndsWith("/") ? u : u + "/"; } }

        /// <summary>The www address that shop sub-domains are made from: the site's address.</summary>
        public string Hope_Sitwww { get { return Hope_SitUrl; } }

        public string Hope_Title { get { return W("YX_WebName"); } }

        public int bbsopen { get { int n; int.TryParse(W("YX_BBSOpen"), out n); return n; } }

        /// <summary>"1" when shops are served on second-level domains. No setting stores that, so it is off.</summary>
        public string DomainName { get { return "0"; } }

        /// <summary>The id of the active template set, 0 when none is selected.</summary>
        public int TemplateID()
        {
            if (tid < 0) tid = Convert.ToInt32(YX_sql.Scalar("select top 1 yx_id from YX_Template where yx_template_selectedflag=1 order by yx_id") ?? 0);
            return tid;
        }

        /// <summary>The skin folder, relative to the site's address ({$Hope_Skin$}).</summary>
        public string SitSkinName() { return "skin/default/"; }
        #endregion

        #region templates and tags
        /// <summary>The template of this name in template set templateId ("" when there is none).</summary>
        public string GetMob(string templateName, int templateId)
        {
            return Convert.ToString(YX_sql.Scalar("select top 1 YX_CMSContent from YX_CMSModel where YX_CMSModelName=@p0 and YX_TemplateType=@p1 order by YX_ID", templateName, templateId));
        }

        /// <summary>The YX_CMSContent of the first row that the caller's query on YX_CMSModel returns.</summary>
        public string GetMob(string sql)
        {
            DataTable t = YX_sql.Table(sql);
            return t.Rows.Count > 0 && t.Columns.Contains("YX_CMSContent") ? t.Rows[0]["YX_CMSContent"].ToString() : "";
        }

        /// <summary>The template of this name in the active set.</summary>
        public string GetAllTag(string templateName) { return GetMob(templateName, TemplateID()); }

        /// <summary>The site-wide tags: {$Hope_Title$}, {$Hope_KeysWord$}, {$Hope_SitUrl$}, {$Hope_Skin$}.</summary>
        public string ReplaceHtmlTag(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            if (!html.Contains("{$Hope_")) return html;
            return new StringBuilder(html).Replace("{$Hope_Title$}", Hope_Title).Replace("{$Hope_KeysWord$}", Hope_Title)
                .Replace("{$Hope_SitUrl$}", Hope_SitUrl).Replace("{$Hope_Skin$}", SitSkinName()).ToString();
        }

        /// <summary>
        /// The static labels: each fragment of the active set (YX_ModCms, named by its tag, e.g. {$Hope_Foot$})
        /// is put in place of its tag, fragments inside fragments too; then the site-wide tags.
        /// </summary>
        public string GetStaticTag(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            if (mods == null) mods = YX_sql.Table("select yx_modcmsname,yx_modcmscode from YX_ModCms where YX_TemplateType=@p0 order by yx_id", TemplateID());
            for (int pass = 0; pass < 3 && html.Contains("{$"); pass++)
            {
                bool hit = false;
                foreach (DataRow r in mods.Rows)
                {
                    string name = r[0].ToString();
                    if (name.Length > 0 && html.Contains(name))
                    {
                        html = html.Replace(name, r[1].ToString());
                        hit = true;
                    }
                }
                if (!hit)
                {
                    break;
                }
            }
            return ReplaceHtmlTag(html);
        }

        /// <summary>The parameters of a dynamic tag, "a,b,c".</summary>
        public string[] GetTagID(string paras) { return (paras ?? "").Split(','); }

        /// <summary>The dynamic labels {#Function*a,b,...#}; an unknown function gives nothing.</summary>
        public string GetUserTag(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return "";
            }
            return Regex.Replace(html, @"\{#(\w+)\*?([^#]*)#\}", m => Label(m.Groups[1].Value, GetTagID(m.Groups[2].Value)));
        }

        private string Label(string name, string[] p)
        {
            switch (name)
            {
                case "Hope_ShowPro": return Hope_ShowPro(N(p, 0, 5), N(p, 1, 5), N(p, 2, 20));
                case "Hope_ProList": return ProList(N(p, 0, 10), N(p, 1, 5), N(p, 2, 20), N(p, 3, 0), N(p, 4, 0) == 1);
                case "Hope_Correlation": return ProList(N(p, 0, 10), 5, 20, N(p, 1, 0), false);
                case "Hope_Compare": return Compare(N(p, 0, 0) == 1);
                case "Hope_ClassList": return ClassList(N(p, 0, 50));
                case "Hope_NewsList": return NewsList(N(p, 0, 10), N(p, 1, 30));
            }
            return "";
        }

        private static int N(string[] p, int i, int value)
        {
            int n;
            return i < p.Length && int.TryParse(p[i], out n) && n >= 0 ? n : value;
        }

        private int ClassID()
        {
            if (_ClassID > 0) return _ClassID;
            HttpRequest q = HttpContext.Current.Request;
            int n;
            return int.TryParse(q["ClassID"], out n) || int.TryParse(q["type"], out n) ? n : 0;
        }

        private static string Cut(string s, int len) { return len > 0 && s.Length > len ? s.Substring(0, len) : s; }

        // "@p0,@p1,..." for the distinct positive numbers among parts (at most max), which are added to ids.
        private static string Ids(IEnumerable<string> parts, int max, List<object> ids)
        {
            string list = "";
            foreach (string part in parts)
            {
                int n;
                if (ids.Count < max && int.TryParse(part, out n) && n > 0 && !ids.Contains(n)) { list += (list == "" ? "@p" : ",@p") + ids.Count; ids.Add(n); }
            }
            return list;
        }

        // Items as a table of cols columns, names cut to len characters, linked to page (ShowProduct or showbuyproduct),
        // with a checkbox yx_id for the compare form when check is set.
        private string Items(DataTable t, int cols, int len, string page = "ShowProduct", bool check = false)
        {
            if (t.Rows.Count == 0) return "";
            StringBuilder sb = new StringBuilder("<table class=pro><tr>");
            for (int i = 0; i < t.Rows.Count; i++)
            {
                DataRow r = t.Rows[i];
                if (cols > 0 && i > 0 && i % cols == 0) sb.Append("</tr><tr>");
                string pic = r["YX_Spic"].ToString();
                sb.Append("<td>" + (check ? "<input type=checkbox name=yx_id value=" + r["YX_ID"] + ">" : "") + "<a href=\"" + Hope_SitUrl + page + ".aspx?YX_MID=" + r["YX_ID"] + "\">"
                    + (pic == "" ? "" : "<img src=\"" + Hope_SitUrl + pic + "\"><br>") + HttpUtility.HtmlEncode(Cut(r["YX_ProductName"].ToString(), len))
                    + "</a><br>￥" + string.Format("{0:0.00}", r["YX_ProPrice"]) + "</td>");
            }
            return sb.Append("</tr></table>").ToString();
        }

        /// <summary>The products this visitor viewed last (cookie showpro): at most a, in rows of b, names cut to c.</summary>
        public string Hope_ShowPro(int a, int b, int c)
        {
            HttpCookie k = HttpContext.Current.Request.Cookies["showpro"];
            string[] s = (k == null ? "" : k.Value ?? "").Split(',');
            Array.Reverse(s);
            List<object> ids = new List<object>();
            string list = Ids(s, a, ids);
            if (list == "") return "";
            return Items(YX_sql.Table("select YX_ID,YX_ProductName,YX_Spic,YX_ProPrice from YX_Product where YX_ID in (" + list + ")", ids.ToArray()), b, c);
        }

        // Approved products of the class (and its sub-classes) and keyword of the request; sort 0 newest, 1 best sold, 2 most viewed.
        private string ProList(int n, int cols, int len, int sort, bool check)
        {
            HttpRequest q = HttpContext.Current.Request;
            List<object> a = new List<object>();
            string w = "YX_Veri=1";
            int c = ClassID();
            if (c > 0)
            {
                w += " and (YX_Class=@p0 or YX_Class in (select YX_ID from YX_ProductClass where ','+YX_ParentPath+',' like @p1))";
                a.Add(c);
                a.Add("%," + c + ",%");
            }
            if (!string.IsNullOrEmpty(q["keyword"]))
            {
                w += " and YX_ProductName like @p" + a.Count;
                a.Add("%" + q["keyword"] + "%");
            }
            if (q["distype"] == "6")
            {
                w += " and YX_Proyb=2";
            }
            string order = sort == 1 ? "YX_XSNum desc" : sort == 2 ? "YX_ViewNum desc" : "YX_ID desc";
            return Items(YX_sql.Table("select top " + n + " YX_ID,YX_ProductName,YX_Spic,YX_ProPrice from YX_Product where " + w + " order by " + order, a.ToArray()), cols, len, "ShowProduct", check);
        }

        // The products (buy requests when buy is set) ticked in the compare form (yx_id=1,2,...), side by side.
        private string Compare(bool buy)
        {
            List<object> ids = new List<object>();
            string list = Ids((HttpContext.Current.Request["yx_id"] ?? "").Split(','), 10, ids);
            if (list == "") return "";
            string sql = "select YX_ID,YX_ProductName,YX_Spic,YX_ProPrice from " + (buy ? "YX_BuyProduct" : "YX_Product") + " where YX_ID in (" + list + ")";
            return Items(YX_sql.Table(sql, ids.ToArray()), 0, 0, buy ? "showbuyproduct" : "ShowProduct");
        }

        // The sub-classes of the request's class (the top classes when there is none), as links to their product lists.
        private string ClassList(int n)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow r in YX_sql.Table("select top " + n + " YX_ID,YX_ClassName from YX_ProductClass where YX_ParentID=@p0 order by YX_OrderID,YX_ID", ClassID()).Rows)
                sb.Append("<a href=\"" + Hope_SitUrl + "Productlist.aspx?ClassID=" + r[0] + "\">" + HttpUtility.HtmlEncode(r[1].ToString()) + "</a> ");
            return sb.ToString();
        }

        // Approved articles (of the request's class), newest first, linked to their static pages under Html/.
        private string NewsList(int n, int len)
        {
            int c = ClassID();
            DataTable t = YX_sql.Table("select top " + n + " YX_ID,YX_NewsTitle,YX_Addtime from YX_CmsArticle where YX_NewsSH=1" + (c > 0 ? " and YX_NewsClass=@p0" : "") + " order by YX_ID desc", c > 0 ? new object[] { c } : new object[0]);
            StringBuilder sb = new StringBuilder("<ul class=news>");
            foreach (DataRow r in t.Rows)
                sb.Append("<li><a href=\"" + Hope_SitUrl + "Html/" + Convert.ToDateTime(r[2]).ToString("ssmmhhddMM") + r[0] + ".htm\">" + HttpUtility.HtmlEncode(Cut(r[1].ToString(), len)) + "</a> " + Convert.ToDateTime(r[2]).ToString("yyyy-MM-dd") + "</li>");
            return sb.Append("</ul>").ToString();
        }
        #endregion

        #region helpers for pages
        /// <summary>Page links "?…&amp;startnum=" over total rows, pageSize a page; start is the first row shown.</summary>
        public string Pager1(int start, int total, int pageSize)
        {
            if (pageSize <= 0 || total <= pageSize) return "";
            var q = HttpUtility.ParseQueryString(HttpContext.Current.Request.Url.Query);
            StringBuilder sb = new StringBuilder();
            for (int s = 0, p = 1; s < total; s += pageSize, p++)
            {
                q["startnum"] = s.ToString();
                sb.Append(s == start ? "[" + p + "] " : "<a href=\"?" + HttpUtility.HtmlAttributeEncode(q.ToString()) + "\">" + p + "</a> ");
            }
            return sb.ToString();
        }

        /// <summary>A QQ contact link for the member, "" when the member gave no QQ number.</summary>
        public string dis_userQQ(string userName)
        {
            string qq = Convert.ToString(YX_sql.Scalar("select YX_UserQQ from YX_UserInfo where YX_User=@p0", userName ?? ""));
            return qq == "" ? "" : "<a href=\"tencent://message/?uin=" + HttpUtility.UrlEncode(qq) + "\">QQ:" + HttpUtility.HtmlEncode(qq) + "</a>";
        }

        /// <summary>The credit level as hearts: one from 4 points, then at 11, 41, 91 and 151.</summary>
        public string credit(int credit)
        {
            int n = 0;
            foreach (int step in new[] { 4, 11, 41, 91, 151 }) if (credit >= step) n++;
            return new string('♥', n);
        }

        public double C1Round(double value, int digits) { return Math.Round(value, digits, MidpointRounding.AwayFromZero); }

        /// <summary>The name of an area (YX_Area).</summary>
        public static string province(int areaId)
        {
            return Convert.ToString(YX_sql.Scalar("select YX_AreaName from YX_Area where YX_ID=@p0", areaId));
        }

        /// <summary>Writes a generated page to fileName (the callers' '\' separators made the system's), making its folder.</summary>
        public void SetHtml(StringBuilder html, string fileName)
        {
            string f = fileName.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            File.WriteAllText(f, html.ToString(), Encoding.UTF8);
        }

        public static void Show_Msg(string msg, string url) { DrabeTra_fc.Show_Msg(msg, url); }
        #endregion
    }
}
