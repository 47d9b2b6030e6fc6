/*
 * Renders a page from the site's "Default" template: Page_Load passes the template through
 * ReplaceHtmlTag and writes the result. ReplaceHtmlTag starts with a fixed HTML head and appends
 * the output of each Hope_ShowPro tag found in the template. It then runs the CMS user-tag,
 * HTML-tag and static-tag passes and fills the skin placeholder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;
using RALTAFEN.Pages;
using DrabeTra;
public partial class HistoryProduct : System.Web.UI.Page
{
    DrabeTra_CMS cms = new DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {

        Response.Write(ReplaceHtmlTag(cms.GetMob("Default", cms.TemplateID())));
    }
    public string ReplaceHtmlTag(string temp)
    {
        // The greedy pattern does not cross newlines, so a match runs from a {# to the last #} on
        // that line; with two tags on one line only the first is read.
        string strRule = @"{#(.*)#}";
        StringBuilder sb = new StringBuilder();
        StringBuilder strhtml = new StringBuilder();
        string outstr = "";

        // The page is made only of this head block and the generated tag output; the template's
        // other text is not copied into strhtml.
        strhtml.Append(@"
                         <html xmlns='http://www.w3.org/1999/xhtml' >
                        <HEAD><TITLE>{$Hope_Title$}</TITLE> <META http-equiv=keywords content={$Hope_KeysWord$}>
                        <LINK href='{$Hope_SitUrl$}{$Hope_Skin$}index.css' type=text/css rel=stylesheet>
                        <style type='text/css'>
                        <!--
                        .STYLE1 {
	                        color: #FFFFFF;
	                        font-weight: bold;
                        }
                        .STYLE2 {color: #FFFFFF}
                        .STYLE3 {
	                        color: #FF3300;
	                        font-weight: bold;
                        }
                        .STYLE4 {
	                        color: #FF6600;
	                        font-weight: bold;
                        }
                        -->
                        </style>
                        ");
        sb.Append(temp);
        MatchCollection mcHopeTag = Regex.Matches(sb.ToString(), strRule);
        foreach (Match mHopeTag in mcHopeTag)
        {
            string strHopeTag = "";
            strHopeTag = mHopeTag.ToString();
            int strbegin = strHopeTag.ToString().IndexOf("{#") + 2;
            int strend = strHopeTag.ToString().IndexOf("#}");
            if (strHopeTag.ToString().Substring(strbegin, strend - strbegin).ToString() != null)
            {
                string str = strHopeTag.ToString().Substring(strbegin, strend - strbegin);

                // A tag body has the form name*params, e.g. Hope_ShowPro*x gives function
                // Hope_ShowPro and params x; a body without '*' throws at the next line, outside
                // the try.
                string[] strArray = str.Split('*');
                string functions = strArray[0].ToString();
                string paras = strArray[1].ToString();
                string[] id = cms.GetTagID(paras);
                try
                {
                    switch (functions)
                    {
                        case ("Hope_ShowPro"):
                            // Needs at least three ids from GetTagID, each fitting Int16;
                            // otherwise the exception is caught below and a message is written
                            // straight to the response.
                            strhtml.Append(cms.Hope_ShowPro(Convert.ToInt16(id[0]), Convert.ToInt16(id[1]), Convert.ToInt16(id[2])));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    HttpContext.Current.Response.Write("可能是你" + strHopeTag.Trim() + "标签的参数个数不对或者个数不对，请仔细检查" + ex.Message);
                }
            }

        }
        outstr = cms.GetUserTag(strhtml.ToString());
        outstr = cms.ReplaceHtmlTag(outstr);
        outstr = cms.GetStaticTag(outstr);
        // {$Hope_Skin$} is filled last, so it is replaced even where an earlier pass emits it.
        outstr = outstr.Replace("{$Hope_Skin$}", cms.SitSkinName());
        return outstr;
    }
}
