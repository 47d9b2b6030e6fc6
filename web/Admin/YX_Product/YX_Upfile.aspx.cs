/*
 * Takes one picture upload for the link form. It checks the extension, saves the file under
 * YX_UpFile\LinkPic with a time-based name, and writes a script that puts the relative path into
 * the parent page's imgUrl field, which YX_Link's Button1_Click saves as the logo.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_YX_Product_YX_Upfile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string ServerName;
        if (FileUpload1.PostedFile != null)
        {
            String fileloc = "YX_UpFile/LinkPic/";
  
            String s, t, s2;
            String validExtensions = "gif|jpg|jpeg|bmp";
            s = FileUpload1.FileName;
            // The extension is the text after the last dot, lowered: photo.JPG gives jpg. A name
            // without a dot gives the whole name, which then fails the check.
            int i = s.LastIndexOf(".");
            t = s.Substring(i + 1).ToLower();
            if (t != "gif" && t != "jpg" && t != "jpeg" && t != "bmp")
            {
                Response.Write("<script>alert('图片只支持－－－" + validExtensions + "');location.href='YX_Upfile.aspx';</script>");
                // Response.End stops the request here, so a rejected file is never saved.
                Response.End();
            }
           
            s2 = this.sjname() + "." + t;
            // SaveAs needs an absolute path under the site root, while the parent form gets the
            // relative path to the same folder.
            ServerName = Server.MapPath("~") + "\\YX_UpFile\\LinkPic\\" + s2;
            FileUpload1.PostedFile.SaveAs(ServerName);
            Response.Write("<script>parent.document.form1.imgUrl.value='" + fileloc + s2 + "';</script>");
        }
    }
    public string sjname()
    {
        string timename = null;
        // Concatenates year, month, day, hour, minute and millisecond, e.g. 2023-01-05 09:07, 42
        // ms gives "2023159742".
        timename = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.TimeOfDay.Hours.ToString() + DateTime.Now.TimeOfDay.Minutes.ToString() + DateTime.Now.TimeOfDay.Milliseconds.ToString();
        return timename;
    }
}
