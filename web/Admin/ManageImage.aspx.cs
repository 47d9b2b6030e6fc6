/*
 * Lists the files of one subfolder of the upload area as a paged grid of thumbnails. It also
 * deletes files, either one at a time through the "id" query value or in bulk through the
 * comma-joined "delname" value. Page_Load resolves the folder, runs any requested deletion, then
 * clamps the ano/bno index window and hands it to showpic, which writes the grid, the client
 * script and the paging links. Each folder and file path is checked with IsUnderUpFile before it
 * is listed or deleted. The status line and buttons written after showpic close the table that
 * showpic opens, so they must be written after it.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
public partial class Admin_ManageImage : System.Web.UI.Page
{

    /// <summary>
    /// Index of the last file shown; with ano1 it bounds an inclusive window, so the default 0..19
    /// covers 20 files.
    /// </summary>
    int bno1 = 19;
    /// <summary>
    /// A page spans perpagenum + 1 files, which is 20, because both ends of the window are
    /// inclusive; every paging link steps by perpagenum + 1.
    /// </summary>
    int perpagenum = 19;
    /// <summary>
    /// showpic ends a table row after each multiple of this count of cells.
    /// </summary>
    int perrownum = 5;//每行显示

    string dirpath = "../YX_UpFile/";
    string dir = "Big";
    int ano1;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["dir"] != null)
            dir = Request["dir"].ToString();

        // The two parts are joined as they stand, so dir is taken as a folder name directly under
        // ../YX_UpFile/; for example, Big gives ../YX_UpFile/Big.
        dirpath = dirpath + dir;
        // A dir that maps outside the upload root is sent to the error page, and the transfer ends
        // this request before anything is listed.
        if (!IsUnderUpFile(Server.MapPath(dirpath)))
        {
            Server.Transfer("../erro.html", false);
        }
        string path;
        int pathLength;
        if (Request.Params["delname"] != null)
        {
            //是否有删除图片请求
            path = Request.Params["delname"].ToString();
            pathLength = path.Length;
            // getva in showpic puts a comma before every entry, so the first character is always a
            // comma and must go before splitting.
            path = path.Substring(1, pathLength - 1);//去掉前面的逗号
            DeleteFileIds(path);//删除文件

        }
        // A successful single delete redirects back to the referring page, so the listing below is
        // only drawn here when the delete is refused or fails.
        if (Request.QueryString["id"] != null)
        {
            //是否有图片删除请求
            DeleteFileId(Request.QueryString["id"].ToString());
        }
        System.IO.DirectoryInfo myDir222 = new System.IO.DirectoryInfo(Server.MapPath(dirpath));
        System.IO.FileInfo[] Myfile = myDir222.GetFiles();
        // filexh is the file count, so the highest valid index is filexh - 1.
        int filexh = myDir222.GetFiles().Length;//获取所有文件
        if (Request.QueryString["ano"] != null)
            ano1 = Convert.ToInt32(Request.QueryString["ano"].ToString());
        else
            ano1 = 0;
        if (Request.QueryString["bno"] != null)
            bno1 = Convert.ToInt32(Request.QueryString["bno"].ToString());
        else
            bno1 = 19;
        // Clamping example: with 45 files and ano=40&bno=59, ano stays 40 and bno becomes 44, so
        // the last page shows 40..44. With an empty folder, ano stays 0 and bno becomes -1, so
        // showpic draws no cells.
        if (ano1 < 0 || ano1 > filexh - 1)
            ano1 = 0;
        if (bno1 > filexh - 1 || bno1 < 0)
            bno1 = filexh - 1;
        // perpageshou is the bno used by the first-page link; with fewer than 19 files it becomes
        // the last index, so 7 files give 6.
        int perpageshou = perpagenum;
        int weiyeno = filexh - 1;
        if (filexh < perpagenum)
            perpageshou = filexh - 1;
        showpic(ano1, bno1, Myfile, perpageshou, weiyeno, dirpath, dir); //显示页面


        // The page count is (filexh - 1) / 20 + 1: 45 files give 44 / 20 + 1 = 3, and 0 files give
        // -1 / 20, which truncates to 0, so 1.
        Response.Write("一共有:" + filexh + "张图片信息,每页显示" + (perpagenum + 1) + "张,一共" + ((filexh - 1) / (perpagenum + 1) + 1) + "页，当前是第" + (ano1 + 1) + "张至第" + (bno1 + 1) + "张");
        // These buttons call seall, senoall and deltrue from the script that showpic writes, and
        // the closing tags end the outer table that showpic opened.
        Response.Write("<input type=button  name=seall onclick='seall()' value=全选 onmousemove=showBtnOver(this) onmouseout=showBtnOut(this)  Class=submitMiniGreen> &nbsp;<input type=button name=senoall onclick='senoall()' value=反选 onmousemove=showBtnOver(this) onmouseout=showBtnOut(this)  Class=submitMiniGreen>&nbsp;&nbsp;&nbsp;<input type=button name=getva onclick='deltrue()' value=删除所选项 onmousemove=showBtnOver(this) onmouseout=showBtnOut(this)  Class=submitMiniGreen></td></tr></table> ");
        Response.Write("<br><font color=red><b>请不要随意的删除这些图片！否则，造成前台页面的调用图片无法正常显示！</b></font>");
    }
    //3.删除单个文件的操作
    private void DeleteFileId(string path)
    {
        // path is a full server path taken from a file's FullName in the delete link; it is
        // checked again here because the query value can hold any string.
        try
        {
            if (!IsUnderUpFile(path))
            {
                Response.Write("<font color=red><b>删除文件失败！</b>删除" + Server.HtmlEncode(path) + "文件时出错!</font>");
                return;
            }
            System.IO.File.Delete(path);  //删除 选中的图片
            Response.Write("删除成功");
            // Going back to the referring page rebuilds the listing from the folder, now without
            // the deleted file.
            Response.Redirect(Request.UrlReferrer.ToString(), true);
        }
        catch (Exception ex)
        {
            // The path and the exception text are HTML-encoded, so they appear as plain text in
            // the page.
            Response.Write("<font color=red><b>删除文件失败！</b>删除" + Server.HtmlEncode(path) + "文件时出错!</font>" + Server.HtmlEncode(ex.Message) + "<br>解决方法：请你检查文件名的书写是否合法！　");
        }
    }

    //3.删除多个文件的操作
    private void DeleteFileIds(string path)
    {
        // Entries are handled one by one: a rejected or failing entry writes its own message and
        // the loop moves on, so the other entries are still deleted. An empty entry, such as one
        // from two adjacent commas, throws inside the try and is reported.
        string stPath = path;
        string[] stArray = stPath.Split(',');
        for (int i = 0; i < stArray.Length; i++)
        {
            try
            {
                if (!IsUnderUpFile(stArray[i].ToString()))
                {
                    Response.Write("<font color=red><b>删除文件失败！</b>删除" + Server.HtmlEncode(stArray[i].ToString()) + "文件时出错!</font>");
                    continue;
                }
                System.IO.File.Delete(stArray[i].ToString());  //删除 选中的图片
            }
            catch (Exception ex)
            {
                Response.Write("<font color=red><b>删除文件失败！</b>删除" + Server.HtmlEncode(stArray[i].ToString()) + "文件时出错!</font>" + Server.HtmlEncode(ex.Message) + "<br>解决方法：请你检查文件名的书写是否合法！　");
            }
        }
    }
    //以下为显示图片的函数
    private void showpic(int fromno, int tono, System.IO.FileInfo[] fi, int shouno, int weiyeno, string dirpath, string dir)
    {
        //fi是盛放图片路径的数组。dirpath是图片的文件夹路径
        DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
        // Counts the cells drawn so far, to place the row breaks.
        int number = 1;
        // The header links each reload this page with a different dir value.
        string path = "<table width=100% border=0 cellpadding=0 cellspacing=0 bgcolor=#C4D8ED><tr><td><img src=images/r_1.gif alt='' /></td><td width=100% background=images/r_0.gif></td><td><img src=images/r_2.gif /></td></tr><tr><td></td><td><table  align=center cellpadding=4 cellspacing=1 border=0 width=100%  class=toptable grid><tr><td height='25' class='category t2' width=140>上传的图片文件管理</td><td class='category'><a href=ManageImage.aspx?dir=Big>[新闻广告管理]</a>&nbsp;&nbsp;<a href=ManageImage.aspx?dir=Small>[商品管理]&nbsp;&nbsp;<a href=ManageImage.aspx?dir=LinkPic>[超连接管理]</a>&nbsp;&nbsp;<a href=ManageImage.aspx?dir=User_Logo>[用户店铺LOGO管理]</a>&nbsp;&nbsp;<a href=ManageImage.aspx?dir=Usercard>[用户身份证管理]</a></td></tr></table>";
        // getva gathers the checked delname checkboxes, whose values are full server paths, into
        // ",a,b" and navigates to ?delname=; senoall flips every checkbox, seall checks all of
        // them, and deltrue and sss ask for confirmation first.
        path += "<script>function deltrue(){var dt=confirm('你确定要删除吗?');if(dt){getva();}else{return false;}} function getva(){var a = document.getElementsByName('delname');var fname = document.getElementsByName('filenamevalue');var n = a.length;var str='';for (var i=0; i<n; i++) {if(a[i].checked){ str+=','+a[i].value;}}if(str!=''){location.href='?delname='+str;}else{alert('请选择要删除的图片！');} }function senoall(){var a = document.getElementsByName('delname');var n = a.length;for (var i=0; i<n; i++) {if(a[i].checked){ a[i].checked=false;}else{a[i].checked=true;}} } function seall(){var a = document.getElementsByName('delname');var n = a.length;for (var i=0; i<n; i++) a[i].checked = true; }function sss(){var ii=confirm('你确定要删除吗?');if(ii){return true;}else{return false;}}</script><table border=0 cellpadding=1 cellspacing=1  align=center><tr>";
        //拼接表格，显示图片和它的相关信息
        for (int i = fromno; i <= tono; i++)
        {
            // The delete link carries ano = tono - 20 and bno = tono - 1; on the first page this
            // gives ano=-1, which Page_Load resets to 0.
            path += "<td bgcolor=#f4f4f4><table onmousemove=this.className='button' onmouseout=this.className='' border=0 cellpadding=1 cellspacing=1 width=150><tr><td align=center><a href=" + dirpath + "/" + fi[i].Name + " target=_blanck><img src=" + db.System_Http() + "YX_UpFile/" + CutPicUrl(fi[i].FullName, dir) + " width=80 height=80 border=0> </a><a href=?&ano=" + (tono - perpagenum - 1) + "&dir=" + dir + "&bno=" + (tono - 1) + "&id=" + fi[i].FullName + " onclick='return sss();'>删除</a></td></tr><tr><td align=center><input type=checkbox name=delname value=" + fi[i].FullName + ">" + fi[i].Name.ToString() + "</td></tr><tr><td colspan=2 height=10> </td></tr></table><td width=15  ></td>";
            // With perrownum at 5, cells 5, 10, 15 and 20 each end a row.
            if (number % perrownum == 0)
                path = path + "</tr><tr>";
            number++;
        }
        path = path + "</tr></table><table width=100% border=0 bgcolor=#ffffff align=center cellpadding=0 cellspacing=0 id=TABLE2><tr><td>";
        Response.Write(path);//添加分页按扭
        Response.Write("<a href=?ano=0&bno=" + shouno + "&dir=" + dir + ">首页</a>&nbsp;");
        // The previous link appears only when a full page fits before fromno: from index 20 it
        // gives 0..19, while from index 10 it gives no link.
        if (fromno - perpagenum - 1 >= 0)
            Response.Write("<a href=?ano=" + (fromno - perpagenum - 1) + "&bno=" + (fromno - 1) + "&dir=" + dir + ">上一页</a>&nbsp;");
        // The next link shifts both ends by 20; a bno past the end is clamped by Page_Load, so on
        // 20..39 with 45 files it leads to 40..44.
        if (tono < weiyeno)
            Response.Write("<a href=?ano=" + (fromno + perpagenum + 1) + "&bno=" + (tono + perpagenum + 1) + "&dir=" + dir + ">下一页</a>&nbsp;");
        // The last-page link shows the final 20 indexes rather than a page-aligned block: 45 files
        // give 25..44. The link is hidden when there are 20 or fewer files.
        if ((weiyeno - perpagenum) > 0)
            Response.Write("<a href=?ano=" + (weiyeno - perpagenum) + "&bno=" + weiyeno + "&dir=" + dir + ">尾页</a>");
    }
    //判断路径是否位于上传文件夹内
    private bool IsUnderUpFile(string path)
    {
        // Both sides go through GetFullPath, which resolves . and .. segments, and lose any
        // trailing separator, so a path with and without a final separator compare equal.
        string root = System.IO.Path.GetFullPath(Server.MapPath("../YX_UpFile/")).TrimEnd(System.IO.Path.DirectorySeparatorChar);
        string full = System.IO.Path.GetFullPath(path).TrimEnd(System.IO.Path.DirectorySeparatorChar);
        // Adding the separator stops a sibling folder such as YX_UpFile2 from matching; the
        // comparison ignores case, and the root itself counts as inside.
        return full.Equals(root, StringComparison.OrdinalIgnoreCase)
            || full.StartsWith(root + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
    }
    //截取图片的路径数字
    private string CutPicUrl(string PicUrl, string infoname)
    {

        string CutPicUrl = "";
        // Keeps the text after the last separator; when there is none, LastIndexOf gives -1 and k
        // becomes 0, so the whole string is kept. For example, a path ending in Big\a.jpg with
        // "Big" gives "Big/a.jpg".
        int k = PicUrl.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1;
        CutPicUrl = infoname + "/" + PicUrl.Substring(k);
        return CutPicUrl;

    }
}
