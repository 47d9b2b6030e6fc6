using System.Web.UI.WebControls;

public partial class Admin_Matches_YX_OnlineHK
{
    protected Label Label1;
    protected Label Label2;
    protected Label Label3;
    protected Label Label4;
    protected Label Label5;
    protected Label Label6;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected TextBox TextBox3;
    protected TextBox TextBox4;
    protected TextBox TextBox5;
    protected TextBox TextBox6;
    protected TextBox TextBox7;
    protected TextBox TextBox8;
    protected TextBox TextBox9;
    protected TextBox TextBox10;
    protected TextBox TextBox11;
    protected CheckBox CheckBox1;
    protected CheckBox CheckBox2;
    protected CheckBox CheckBox3;
    protected TextBox Tb_db;
    protected TextBox Tb_hd;
    protected TextBox Tb_kd;
    protected CheckBox Cb_db;
    protected CheckBox Cb_hd;
    protected CheckBox Cb_kd;
}
