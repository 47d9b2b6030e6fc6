using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DrabeTra;

  
public partial class Admin_channel_YX_EditChannel : System.Web.UI.Page
{
    /// <summary>
    /// These fields carry name, exc, dir and url from the reader in bind to the controls after the
    /// connection is closed.
    /// </summary>
    string s1 = "", s2 = "", s3 = "", s4 = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A plain GET with Flag=Del deletes the channel, with no postback needed.
            if (Request["Flag"] == "Del")
            {
                string[] YX_Diction = (string[])(Session["YX_Diction"]);
                del();
                DrabeTra_fc.Show_Msg("操作成功", "YX_AdminChannel.aspx");               
            }
            else
            {
                bind();
            }
        }
    }

    /// <summary>
    /// 删除频道
    /// </summary>
    /// <returns></returns>
    public int del()
    {
        //路径转换掉虚拟路径
        string _basePath = Server.MapPath("..\\..\\");
        //频道目录取自数据库中的记录
        SqlDataReader _dir_dr = new YX_sql().Re_dr(Convert.ToInt16(Request.QueryString["YX_ID"]), "YX_Channel");
        // When no row is found the directory is "", so the path equals the base folder itself,
        // which IsUnderFolder rejects, and nothing on disk is touched.
        string _dir = _dir_dr.Read() ? _dir_dr["YX_ChannelDir"].ToString() : "";
        _dir_dr.Close();
        System.IO.FileInfo file = new System.IO.FileInfo(_basePath + _dir);
        // Only files directly inside the folder are deleted. Directory.Delete is non-recursive and
        // throws IOException if any subfolder remains.
        if (IsUnderFolder(_basePath, file.FullName) && System.IO.Directory.Exists(file.FullName))
        {
            string[] _file_list = System.IO.Directory.GetFileSystemEntries(file.FullName);
            foreach (string _file in _file_list)
            {
                if (System.IO.File.Exists(_file))
                {
                    //删除目录下所有的文件 
                    System.IO.File.Delete(_file);
                }
            }
            //删除文件夹及其下面所有的文件 
            System.IO.Directory.Delete(file.FullName);
        }
        DrabeTra_fc.Check_num(Request.QueryString["YX_ID"]);
        {
            YX_sql exc_sql = new YX_sql();
            {
                string _id = "" + Convert.ToInt16(Request.QueryString["YX_ID"]) + "";
                //删除原始记录(YX_Channel表中已存在的记录) 
                string _strsql = "delete from YX_Channel where YX_ID=" + _id;
                exc_sql.YX_ExecSql(_strsql);

                int _channelId;
                // Articles are removed by the ChannelID parameter, not by YX_ID, and only when it
                // parses as an integer.
                if (int.TryParse(Request["ChannelID"], out _channelId))
                {
                    exc_sql.YX_ExecSql("delete from YX_CmsArticle where YX_ChannelID=" + _channelId);
                }
                return 0;
            }
        }
    }

    /// <summary>
    /// Both paths get a trailing separator, so "C:\site\news" is under "C:\site" while "C:\sitex\a"
    /// and "C:\site" itself are not. GetFullPath resolves ".." segments first.
    /// </summary>
    private static bool IsUnderFolder(string basePath, string fullPath)
    {
        string _root = System.IO.Path.GetFullPath(basePath).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
        string _target = System.IO.Path.GetFullPath(fullPath).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
        return _target.StartsWith(_root, StringComparison.OrdinalIgnoreCase)
            && !string.Equals(_target, _root, StringComparison.OrdinalIgnoreCase);
    }

    //绑定   
    private void bind()   
    {
        int s5 = 0;
        DrabeTra_fc.Check_num(Request.QueryString["YX_ID"]);
        YX_sql Exc_sql = new YX_sql();
        Exc_sql.Open();
        string _id = "" + Convert.ToInt16(Request.QueryString["YX_ID"]) + "";
        String strsql = "select * from YX_Channel where YX_ID=" + _id;
        SqlCommand mycom = new SqlCommand(strsql, Exc_sql.con);
        SqlDataReader dr = mycom.ExecuteReader();
        if (dr.Read())
        {
            int s0 = Convert.ToInt16(dr["YX_ChannelStat"]);
            int s6 = Convert.ToInt16(dr["YX_ChannelType"]);
            s5 = Convert.ToInt16(dr["YX_ChannelMode"]);
            s1 = dr["YX_ChannelName"].ToString();
            s2 = dr["YX_ChannelExc"].ToString();
            s3 = dr["YX_ChannelDir"].ToString();
            // This records the directory as loaded. The save handler reloads it from the database
            // before moving anything.
            Session["oldpath"] = dr["YX_ChannelDir"].ToString(); ;
            s4 = dr["YX_ChannelUrl"].ToString();

        }
        dr.Close();
        Exc_sql.Close();
        Exc_sql.Dispose();
        // Mode 1 selects "1". Any other mode, including 0 when no row was read, selects "2".
        if (s5 == 1)
        {
            this.DropDownList1.SelectedValue = "1";
        }
        else
        {
            this.DropDownList1.SelectedValue = "2";
        }
        this.Channelname.Text = s1;
        this.exc.Value = s2;
        this.dir.Value = s3;
        this.url.Value = s4; 
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        int s6 = 0;
        int s0 =0;
 
        // Type is always saved as 1 and stat as 0, whatever the record held before.
        s6 = 1; 
        YX_sql Exc_sql = new YX_sql();
        DrabeTra_CMS Cms = new DrabeTra_CMS();
        //新目录须在网站目录之内
        if (!IsUnderFolder(Server.MapPath("~"), Server.MapPath("~") + dir.Value))
        {
            DrabeTra_fc.Show_Msg("目录名称无效！");
            return;
        }
        Exc_sql.Open();
        //原目录取自数据库中的记录
        SqlDataReader old_dr = Exc_sql.Re_dr(Convert.ToInt16(Request["YX_ID"]), "YX_Channel");
        if (old_dr.Read())
        {
            // Taking the old directory from the database means the move still works when the
            // session value has expired.
            Session["oldpath"] = old_dr["YX_ChannelDir"].ToString();
        }
        old_dr.Close();
        string strsql = "update YX_Channel set YX_ChannelName=@YX_ChannelName,YX_ChannelExc=@YX_ChannelExc,YX_ChannelType=@YX_ChannelType,YX_ChannelMode=@YX_ChannelMode,YX_ChannelDir=@YX_ChannelDir,YX_ChannelStat=@YX_ChannelStat,YX_ChannelUrl=@YX_ChannelUrl where YX_ID=@YX_ID";
        SqlCommand mycom = new SqlCommand(strsql, Exc_sql.con);

        mycom.Parameters.Add(new SqlParameter("YX_ChannelName",SqlDbType.VarChar,50));
        mycom.Parameters.Add(new SqlParameter("YX_ChannelExc",SqlDbType.VarChar,200));
        mycom.Parameters.Add(new SqlParameter("YX_ChannelType",SqlDbType.Int));
        mycom.Parameters.Add(new SqlParameter("YX_ChannelMode", SqlDbType.Int));
        mycom.Parameters.Add(new SqlParameter("YX_ChannelDir", SqlDbType.VarChar ));      
        mycom.Parameters.Add(new SqlParameter("YX_ChannelStat", SqlDbType.Int));
        mycom.Parameters.Add(new SqlParameter("YX_ChannelUrl", SqlDbType.VarChar));
        mycom.Parameters.Add(new SqlParameter("YX_ID", SqlDbType.Int));       

        mycom.Parameters[0].Value = Channelname.Text;      
        mycom.Parameters[1].Value = exc.Value;
        mycom.Parameters[2].Value = s6;
        mycom.Parameters[3].Value = this.DropDownList1.SelectedValue; 
        mycom.Parameters[4].Value = dir.Value;      
        mycom.Parameters[5].Value = s0;
        mycom.Parameters[6].Value = url.Value;
        mycom.Parameters[7].Value = Convert.ToInt16(Request["YX_ID"]);
       
        mycom.ExecuteNonQuery();
        Exc_sql.Close();

        //首先拷贝模板文件到静态页面文件
        string s7 = Server.MapPath("~") + Session["oldpath"];
        string s8 = Server.MapPath("~") + dir.Value;

        // This unbraced if governs the whole try/catch. An unchanged directory skips the move and
        // goes straight to the success message.
        if (dir.Value != Convert.ToString(Session["oldpath"]))
        try
        {
            System.IO.DirectoryInfo dir_obj = new System.IO.DirectoryInfo(s8);
            dir_obj.Create();
            DoDirfile Doc = new DoDirfile();
            Doc.CopyDir(s7, s8);
            Doc.DeleteDir(s7);
            //关于更改目录后删除原始的文件夹数据
            string _basePath = Server.MapPath("..\\..\\");
            System.IO.FileInfo file = new System.IO.FileInfo(_basePath + Session["oldpath"]); 
            if (IsUnderFolder(_basePath, file.FullName) && System.IO.Directory.Exists(file.FullName))
            {
                string[] _file_list = System.IO.Directory.GetFileSystemEntries(file.FullName);
                foreach (string _file in _file_list)
                {
                    if (System.IO.File.Exists(_file))
                    {
                        //删除目录下所有的文件 
                        System.IO.File.Delete(_file);
                    }
                }
                //删除文件夹及其下面所有的文件 
                System.IO.Directory.Delete(file.FullName);
            }
            Session["oldpath"] = "";
        }
        catch (System.Exception ex)
        {
            DrabeTra_fc.Show_Msg("文件夹修改失败！" + ex.Message);
            return;
        }
        DrabeTra_fc.Show_Msg("操作成功!对文件夹修改需要重新登陆!");
    }
}
