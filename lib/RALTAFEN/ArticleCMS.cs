using System;
using System.IO;
using System.Web;

namespace RALTAFEN.Pages
{
    /// <summary>The template engine for articles: the same tags, plus channel templates and the static article pages under Html/.</summary>
    public class ArticleCMS : DrabeTra.DrabeTra_CMS
    {
        /// <summary>The channel's own template of this name in set templateId, else the set's one for all channels (ChannelID 0).</summary>
        public string GetArticleMob(string templateName, int channelId, int templateId)
        {
            return Convert.ToString(DrabeTra.YX_sql.Scalar("select top 1 YX_CMSContent from YX_CMSModel where YX_CMSModelName=@p0 and YX_TemplateType=@p1 and (ChannelID=@p2 or ChannelID=0) order by ChannelID desc", templateName, templateId, channelId));
        }

        /// <summary>The file of an article's static page: Html/ + its add time as ssmmhhddMM + its id + ".htm"; "" when there is no such article.</summary>
        public string GetHtmlFileName(string articleId)
        {
            int id;
            if (!int.TryParse(articleId, out id)) return "";
            object t = DrabeTra.YX_sql.Scalar("select YX_Addtime from YX_CmsArticle where YX_ID=@p0", id);
            if (t == null || t == DBNull.Value) return "";
            return Path.Combine(HttpContext.Current.Server.MapPath("~/Html"), Convert.ToDateTime(t).ToString("ssmmhhddMM") + id + ".htm");
        }

        public void DelHtmlFile(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName)) File.Delete(fileName);
        }
    }
}
