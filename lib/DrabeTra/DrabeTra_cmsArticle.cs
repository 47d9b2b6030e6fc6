using System;

namespace DrabeTra
{
    /// <summary>An article that AddNews stores in YX_CmsArticle.</summary>
    public class DrabeTra_cmsArticle
    {
        public string YXnestitle, YXContent1, YXPicUrl, YXzuoze;
        public int YXnewsclass, YXNewsSH, YXShowPic, YXStat1, YXStat2, YXStat3, YXViewNum, YXChannelID;
        /// <summary>
        /// Set when the object is created, not when AddNews runs.
        /// </summary>
        public DateTime YXAddtime = DateTime.Now;

        public void AddNews()
        {
            // Values go by position: @p0 is the title and @p9 the content. Null strings are stored
            // as NULL.
            YX_sql.Exec("insert into YX_CmsArticle (YX_NewsTitle,YX_NewsClass,YX_NewsSH,YX_PicUrl,YX_ShowPic,YX_Stat1,YX_Stat2,YX_Stat3,YX_ViewNum,YX_Content,yx_zuoze,YX_Addtime,YX_ChannelID)"
                + " values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)",
                YXnestitle, YXnewsclass, YXNewsSH, YXPicUrl, YXShowPic, YXStat1, YXStat2, YXStat3, YXViewNum, YXContent1, YXzuoze, YXAddtime, YXChannelID);
        }
    }
}
