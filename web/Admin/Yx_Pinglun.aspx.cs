using System;
using System.Data;
using System.Web;
using DrabeTra;

/// <summary>
/// The product reviews (Yx_PingLun), newest first, rows a to b of them; each links to Yx_Reply with the page's b, which
/// Yx_Reply's back link turns into a=b-pernum&amp;b=b again.
/// </summary>
public partial class Admin_Yx_Pinglun : System.Web.UI.Page
{
    /// <summary>Reviews per page, the same as Yx_Reply's.</summary>
    public int pernum = 9;

    public string PingLunList()
    {
        int ano = 0;
        int bno = pernum;
        if (Request.QueryString["b"] != null)
        {
            bno = Convert.ToInt32(Request.QueryString["b"]);
            ano = Convert.ToInt32(Request.QueryString["a"]);
        }
        DataTable dt = YX_sql.Table("select * from Yx_PingLun order by YX_ID desc");
        string s = "<table border=0 cellpadding=0 cellspacing=0 width=100%><tr><td>商品名称</td><td>会员</td><td>评论内容</td><td>回复内容</td><td></td></tr>";
        for (int i = Math.Max(ano, 0); i < bno && i < dt.Rows.Count; i++)
        {
            DataRow dr = dt.Rows[i];
            s += "<tr><td>" + HttpUtility.HtmlEncode(dr["Yx_ProName"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Yx_UserName"].ToString()) + "</td><td>"
                + HttpUtility.HtmlEncode(dr["Yx_Content"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Yx_Reply"].ToString()) + "</td><td><a href='Yx_Reply.aspx?id=" + dr["YX_ID"] + "&b=" + bno + "'>回复</a></td></tr>";
        }
        s += "</table>";
        if (ano > 0)
        {
            s += "<a href='Yx_Pinglun.aspx?a=" + (ano - pernum) + "&b=" + ano + "'>上一页</a> ";
        }
        if (bno < dt.Rows.Count)
        {
            s += "<a href='Yx_Pinglun.aspx?a=" + bno + "&b=" + (bno + pernum) + "'>下一页</a>";
        }
        return s;
    }
}
