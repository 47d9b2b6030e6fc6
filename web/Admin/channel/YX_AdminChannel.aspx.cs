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

  
public partial class Admin_channel_YX_AdminChannel : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binds only on first load, so a postback keeps the grid rebuilt from view state rather
        // than requerying.
        if (!IsPostBack)
        {
            bind();//调用bind() 
        }

    }

    //绑定   
    private void bind()   
    {
        DrabeTra.YX_sql  Exc_sql = new DrabeTra.YX_sql();
        Exc_sql.Open();

        // Lists only channels whose template has yx_template_selectedflag set to 1; channels on
        // other templates are left out of the grid.
        String strsql = "select * from YX_Channel where YX_Template in(select yx_id from yx_template where yx_template_selectedflag=1)";
        SqlCommand mycom = new SqlCommand(strsql, Exc_sql.con);
        SqlDataAdapter adapter = new SqlDataAdapter();
        adapter.SelectCommand = mycom;
        DataSet ds = new DataSet();
        adapter.Fill(ds, "tab2");
        dg1.DataSource = ds.Tables["tab2"].DefaultView;
        dg1.DataBind();
        Exc_sql.Close();
    }

    //频道类型及状态的名称
    public String ChannelTypeName(int TypeID, int type)
    {
        String str = "";
        // A type other than 0 or 1 returns an empty string; any TypeID other than 1 counts as
        // external or closed.
        if (type == 0)
        {
            if (TypeID == 1)
            {
                str = "内部频道";
            }
            else
            {
                str = "外部频道";
            }
        }
        else if (type == 1)
        {
            if (TypeID == 1)
            {

                str = "开启";
            }
            else
            {
                str = "关闭";
            }

        }

        return str;
    }
    //频道模型的名称
    public String ChannelModel_Name(int TypeID)
    {
        String str = "";
        // Model codes other than 1 and 2 display as empty.
        switch (TypeID)
        {
            case 1:
                str = "文章频道";
                break;
            case 2:
                str = "商品频道";
                break;


        }

        return str;

    } 

    //关于网站显示套用对应模板的名称
    public string dis(int id)
    {
        DrabeTra.YX_sql YX_sql1 = new DrabeTra.YX_sql();
        string _str = "";
        object tm_obj = YX_sql1.YX_GetObj("select yx_template_name from yx_template where yx_id=" + id + "");
        // A missing template row shows as an empty name.
        if (tm_obj != null)
        {
            _str = tm_obj.ToString();
        }
        return _str;
    } 
}
