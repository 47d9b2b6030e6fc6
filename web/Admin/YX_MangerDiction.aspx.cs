#pragma warning disable 1591

/// <summary>
/// _Admin_YX_MangerDiction_aspx 的自定义程序类
/// </summary>
public class Admin_YX_MangerDiction : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Head1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    /// <summary>
    /// chk1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Admin_YX_CheckLogin chk1;
    
    /// <summary>
    /// CheckBox1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    
    /// <summary>
    /// CheckBox2 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
    
    /// <summary>
    /// CheckBox3 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox3;
    
    /// <summary>
    /// CheckBox4 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox4;
    
    /// <summary>
    /// CheckBox5 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox5;
    
    /// <summary>
    /// CheckBox6 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox6;
    
    /// <summary>
    /// CheckBox7 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox7;
    
    /// <summary>
    /// CheckBox8 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox8;
    
    /// <summary>
    /// CheckBox9 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.CheckBox CheckBox9;
    
    /// <summary>
    /// Button1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button Button1;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// chp1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::Admin_Admin_Btm chp1;
    
    protected void Page_Load(object sender, global::System.EventArgs e) {
        if (!IsPostBack) {
            string managerId = Request.QueryString["YX_MID"];
            global::DrabeTra.DrabeTra_fc.Check_num(managerId);
            global::DrabeTra.YX_sql db = new global::DrabeTra.YX_sql();
            db.Open();
            string sql = "Select YX_Diction from YX_Manage where YX_ID=" + global::System.Convert.ToInt16(managerId);
            global::System.Data.SqlClient.SqlCommand cmd = new global::System.Data.SqlClient.SqlCommand(sql, db.con);
            string diction = cmd.ExecuteScalar().ToString();
            string[] flags = diction.Split('|');
            for (int i = 0; i < flags.Length; i++) {
                global::System.Web.UI.WebControls.CheckBox box = (global::System.Web.UI.WebControls.CheckBox)this.Page.FindControl("CheckBox" + (i + 1).ToString());
                box.Checked = flags[i] == "1";
            }
            db.Close();
        }
    }
    
    protected void Button1_Click(object sender, global::System.EventArgs e) {
        string managerId = Request.QueryString["YX_MID"];
        string diction = "";
        if (managerId == "1" || managerId == "") {
            Response.Write("<script>alert('你不能更改超级权限！');history.go(-1);</script>");
            Response.End();
        }
        global::DrabeTra.DrabeTra_fc.Check_num(managerId);
        short managerNum = global::System.Convert.ToInt16(managerId);
        if (managerNum == 1) {
            Response.Write("<script>alert('你不能更改超级权限！');history.go(-1);</script>");
            Response.End();
        }
        global::DrabeTra.YX_sql db = new global::DrabeTra.YX_sql();
        db.Open();
        for (int i = 0; i < 9; i++) {
            global::System.Web.UI.WebControls.CheckBox box = (global::System.Web.UI.WebControls.CheckBox)this.Page.FindControl("CheckBox" + (i + 1).ToString());
            if (box.Checked) {
                diction += "1|";
            } else {
                diction += "0|";
            }
        }
        diction = diction.Substring(0, diction.Length - 1);
        string sql = "update YX_Manage set  YX_Diction='" + diction + "' where YX_ID=" + managerNum;
        global::System.Data.SqlClient.SqlCommand cmd = new global::System.Data.SqlClient.SqlCommand(sql, db.con);
        cmd.ExecuteNonQuery();
        db.Close();
        Response.Write("<script>alert('操作成功！');location.href='YX_SystemMaster.aspx';</script>");
        Response.End();
    }
    
    /// <summary>
    /// Profile 属性。
    /// </summary>
    protected new PetShop.Model.ProfileCommon Profile {
        get {
            return ((PetShop.Model.ProfileCommon)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}

#pragma warning restore 1591
