/*
 * Footer control that shows the difference between two timing values in Lab_time and loads the
 * site title from DrabeTra_CMS into Websitname for the markup to use.
 */
using System;
using DrabeTra;

public partial class Admin_Admin_Btm : System.Web.UI.UserControl
{
    /// <summary>
    /// Both values start at 1, so Lab_time shows 0 unless the host sets s_time and end_time before
    /// Page_Load runs.
    /// </summary>
    public double ss = 1, tt = 1;
    public string Websitname = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        Lab_time.Text = (tt - ss).ToString();
        DrabeTra.DrabeTra_CMS c = new DrabeTra_CMS();
        Websitname = c.Hope_Title;
    }



    public string s_time
    {
        get
        {
            return ss.ToString();
        }
        set
        {
            ss = System.Convert.ToDouble(value);
        }
    }
    public string end_time
    {
        get
        {
            return tt.ToString();
        }
        set
        {
            tt = System.Convert.ToDouble(value);
        }
    }
}
