/*
 * Handles the add-channel form by reading the name, description, model choice, directory and URL
 * from the page controls, then rejecting a directory that resolves outside the site root or that
 * already exists. Otherwise it runs the YX_CMSAddChannel stored procedure with eight parameters,
 * one of them the template ID from DrabeTra_CMS. It then creates the channel folder and hands the
 * chosen model folder (Article or Product) and the new folder to DoDirfile.CopyDir. The stored
 * procedure runs before the folder is created and filled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.IO;


public partial class Admin_Channel_YX_AddChannel : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Each rejection shows a message through DrabeTra_fc.Show_Msg and returns before any database
    /// or file work, so the success message is reached only after the stored procedure has run.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        YX_sql sql;
        DrabeTra_CMS cms = new DrabeTra_CMS();
        int Channelsort = 0;//频道排序
        int Channeltype = 0;//频道类型
        int Channelmode = 1;//模型选择
        string Name = "";//频道名称
        string Excursus = "";//描述
        string Directory = "";//目录     
        string Url = "";//Url
        string Address = "";//地址
        //名称
        Name = Channelname.Text;
        //模型选择
        Channelmode = Convert.ToInt32(DropDownList1.Text);

        //描述
        Excursus = exc.Value;

        //频道状态，是否启用该频道
        Channeltype = 1;

        //栏目目录
        Directory = dir.Value;

        //Url 是指module里面   url
        Url = url.Value;
        // The site root gets exactly one trailing separator, so the prefix test below cannot match
        // a sibling folder such as "C:\siteX" against root "C:\site".
        string root = Path.GetFullPath(Server.MapPath("~")).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
        // GetFullPath collapses ".." segments in dir.Value, so with root "C:\site\" a dir of
        // "..\other" resolves to "C:\other", which fails the prefix test below.
        string dirname = Path.GetFullPath(Server.MapPath("~") + "\\" + dir.Value);
        // The comparison ignores letter case, so "C:\Site\news" still counts as inside root
        // "C:\site\".
        if (!dirname.StartsWith(root, StringComparison.OrdinalIgnoreCase))
        {
            DrabeTra_fc.Show_Msg("目录名称无效！", "YX_AddChannel.aspx");
            return;
        }
        // Mode is the folder handed to the copy step: list value 1 selects the Article folder
        // under the site root and value 2 the Product folder.
        string Mode = "";
        if (Channelmode == 1)
        {
            Mode = Server.MapPath("~") + "\\Article";
        }
        else if (Channelmode == 2)
        {
            Mode = Server.MapPath("~") + "\\Product";
        }


        if (Channeltype == 1)
        {
            // The existence check maps two levels up from the page's own folder and appends the
            // raw dir value, while the folder later created is the resolved dirname.
            FileInfo file = new FileInfo(Server.MapPath("..\\..\\") + dir.Value);
            bool iscunzai = System.IO.Directory.Exists(file.FullName);
            if (iscunzai == true)
            {

                DrabeTra_fc.Show_Msg("文件夹存在！", "YX_AddChannel.aspx");
                return;
            }
            else
            {
                //更新数据
                sql = new YX_sql();
                sql.Open();
                // Eight parameter slots, each given a SQL type, size, value, direction and the
                // parameter name the stored procedure expects.
                YX_sql.YX_ProceducreParameter[] param = new YX_sql.YX_ProceducreParameter[8];
                //名称
                param[0].L_dbtPType = SqlDbType.VarChar;
                // The name is declared as VarChar of size 50; the description below uses 100.
                param[0].L_iPSize = 50;
                param[0].L_obPValue = Name;
                param[0].L_pdDirection = ParameterDirection.Input;
                param[0].L_strPName = "@YX_ChannelName";
                //描述
                param[1].L_dbtPType = SqlDbType.VarChar;
                param[1].L_iPSize = 100;
                param[1].L_obPValue = Excursus;
                param[1].L_pdDirection = ParameterDirection.Input;
                param[1].L_strPName = "@YX_ChannelExc";
                //频道状态
                param[2].L_dbtPType = SqlDbType.Int;
                param[2].L_iPSize = 4;
                param[2].L_obPValue = Channeltype;
                param[2].L_pdDirection = ParameterDirection.Input;
                param[2].L_strPName = "@YX_ChannelType";
                //模型选择
                param[3].L_dbtPType = SqlDbType.Int;
                param[3].L_iPSize = 4;
                param[3].L_obPValue = Channelmode;
                param[3].L_pdDirection = ParameterDirection.Input;
                param[3].L_strPName = "@YX_ChannelMode";
                //栏目目录
                param[4].L_dbtPType = SqlDbType.VarChar;
                // The directory parameter is declared with size 10, much shorter than the 50 used
                // for the name and URL.
                param[4].L_iPSize = 10;
                param[4].L_obPValue = Directory;
                param[4].L_pdDirection = ParameterDirection.Input;
                param[4].L_strPName = "@YX_ChannelDir";
                //频道排序
                param[5].L_dbtPType = SqlDbType.Int;
                param[5].L_iPSize = 4;
                param[5].L_obPValue = Channelsort;
                param[5].L_pdDirection = ParameterDirection.Input;
                // The sort value, which stays 0 in this method, is sent under the parameter name
                // @YX_ChannelStat.
                param[5].L_strPName = "@YX_ChannelStat";
                //url
                param[6].L_dbtPType = SqlDbType.VarChar;
                param[6].L_iPSize = 50;
                param[6].L_obPValue = Url;
                param[6].L_pdDirection = ParameterDirection.Input;
                param[6].L_strPName = "@YX_ChannelUrl";
                //模板名称
                param[7].L_dbtPType = SqlDbType.VarChar;
                param[7].L_iPSize = 50;
                // The template identifier comes from DrabeTra_CMS at the moment of the insert and
                // is sent as a VarChar of size 50.
                param[7].L_obPValue = cms.TemplateID();
                param[7].L_pdDirection = ParameterDirection.Input;
                param[7].L_strPName = "@YX_Template";
                // The insert runs before the folder exists, so the row is written before the
                // create and copy steps that follow.
                sql.YX_PROCEDURE_NonQuery("YX_CMSAddChannel", param);

                //创建频道目录并复制模型文件
                DirectoryInfo dir = new DirectoryInfo(dirname);
                dir.Create();
                DoDirfile freedir = new DoDirfile();
                // Passes the model folder as the source and the new channel folder as the target
                // of the copy.
                freedir.CopyDir(Mode, dirname);
            }


        }
        else
        {
            //更新数据
            sql = new YX_sql();
            sql.Open();
            YX_sql.YX_ProceducreParameter[] param = new YX_sql.YX_ProceducreParameter[8];
            //名称
            param[0].L_dbtPType = SqlDbType.VarChar;
            param[0].L_iPSize = 50;
            param[0].L_obPValue = Name;
            param[0].L_pdDirection = ParameterDirection.Input;
            param[0].L_strPName = "@YX_ChannelName";
            //描述
            param[1].L_dbtPType = SqlDbType.VarChar;
            param[1].L_iPSize = 100;
            param[1].L_obPValue = Excursus;
            param[1].L_pdDirection = ParameterDirection.Input;
            param[1].L_strPName = "@YX_ChannelExc";
            //频道状态
            param[2].L_dbtPType = SqlDbType.Int;
            param[2].L_iPSize = 4;
            param[2].L_obPValue = Channeltype;
            param[2].L_pdDirection = ParameterDirection.Input;
            param[2].L_strPName = "@YX_ChannelType";
            //模型选择
            param[3].L_dbtPType = SqlDbType.Int;
            param[3].L_iPSize = 4;
            param[3].L_obPValue = Channelmode;
            param[3].L_pdDirection = ParameterDirection.Input;
            param[3].L_strPName = "@YX_ChannelMode";
            //栏目目录
            param[4].L_dbtPType = SqlDbType.VarChar;
            param[4].L_iPSize = 10;
            param[4].L_obPValue = Directory;
            param[4].L_pdDirection = ParameterDirection.Input;
            param[4].L_strPName = "@YX_ChannelDir";
            //频道排序
            param[5].L_dbtPType = SqlDbType.Int;
            param[5].L_iPSize = 4;
            param[5].L_obPValue = Channelsort;
            param[5].L_pdDirection = ParameterDirection.Input;
            param[5].L_strPName = "@YX_ChannelStat";
            //url
            param[6].L_dbtPType = SqlDbType.VarChar;
            param[6].L_iPSize = 50;
            param[6].L_obPValue = Url;
            param[6].L_pdDirection = ParameterDirection.Input;
            param[6].L_strPName = "@YX_ChannelUrl";
            //模板名称
            param[7].L_dbtPType = SqlDbType.VarChar;
            param[7].L_iPSize = 50;
            param[7].L_obPValue = cms.TemplateID();
            param[7].L_pdDirection = ParameterDirection.Input;
            param[7].L_strPName = "@YX_Template";
            sql.YX_PROCEDURE_NonQuery("YX_CMSAddChannel", param);
        }
        // Runs after every path that reaches the end of the method.
        DrabeTra_fc.Show_Msg("添加成功！", "YX_AddChannel.aspx");
    }
}
