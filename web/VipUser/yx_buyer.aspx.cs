/*
 * Lets the signed-in member list, filter, edit and delete their own rows in yx_buyproduct.
 * manage_band builds the condition from top_vip1.user_id, the type query value and an optional
 * title search, then binds dg1 through WebPager1. Every edit, cancel, update, delete and page
 * change rebinds through it. The update and the delete both include the member's yx_userid in
 * their WHERE clause, so rows of other users are not touched.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Standny.WebControls;

public partial class VipUser_yx_buyer : System.Web.UI.Page
{
   DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        
        if (!IsPostBack) manage_band();
        
    }
    
    private void manage_band()
    {

        try
        {
            string sTitle = "";
            // Any request collection is read for sTitle, but only the query string is tested for
            // empty.
            if (Request["sTitle"] != null && Request.QueryString["sTitle"] != "")
            {
                sTitle = Request["sTitle"].ToString();
            }
            string sortString = "", tableName = "yx_buyproduct", stP_Fields = "YX_ID,YX_spic,YX_ProductName,YX_Proyxq,YX_ProPrice,YX_ViewNum,YX_KcNum,YX_addtime";

            int ii = 1;
            int type = 1;
            string Tj = "yx_userid=" + top_vip1.user_id + "";

            if (Request["type"] != null)
            {
                // A non-numeric type throws here and is caught below, so the message is written
                // instead of the grid. A type other than 1 or 2 adds no date filter and lists
                // every row.
                type = Convert.ToInt32(Request["type"]);
            }
            if (type == 1)
            {
                // In SQL Server the datetime difference is compared with yx_proyxq as a day count:
                // a row added 10.5 days ago with yx_proyxq 10 fails this test and shows under type
                // 2 instead.
                Tj += " and getdate()-yx_addtime<=yx_proyxq";
            }
            else if (type == 2)
            {
                Tj += " and getdate()-yx_addtime>yx_proyxq";
            }
            if (sTitle != "")
            {
                // Single quotes are doubled so the title stays inside the literal; the wildcards
                // on both sides match it anywhere in the name.
                Tj = Tj + " and yx_productname like '%" + sTitle.Replace("'", "''") + "%'";
            }
            sortString = "YX_addtime";
            ii = 1;
            Pager.Paging(dg1, WebPager1, tableName, sortString, ii, sortString, Tj, this.WebPager1.PageSize, this.WebPager1.CurrentPageIndex, stP_Fields);
              
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }

    }

    public string dispic(string url)
    {
        string returnurl = "";
        if (url != null && url!="")
        {
            returnurl = "<img src=../" + url.ToString() + " align=absmiddle  width=60 height=60>";
        }
        else
        {
            returnurl = "<img src='../images/nopic.gif' align=absmiddle width=60 height=60>";
        }
        return returnurl;
    }
    public string skin()
    {
        int type = 1;
        string scr = "";
        if (Request["type"] != null)
        {
            type = Convert.ToInt32(Request["type"]);
        }
        // Type 1 highlights top1 and LinkButton3, type 2 highlights top2 and LinkButton4; any
        // other type returns an empty string.
        if (type == 1)
        {
            scr = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('LinkButton3').className='toptitlehover';document.getElementById('LinkButton4').className='toptitle';</script>";
        }
        else if (type == 2)
        {
            scr = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuHere';document.getElementById('LinkButton3').className='toptitle';document.getElementById('LinkButton4').className='toptitlehover';</script>";
        }
        return scr;
    }
   

    protected void dg1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {

        dg1.EditItemIndex = e.Item.ItemIndex;
        manage_band();
    }
    protected void dg1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        dg1.EditItemIndex = -1;
        manage_band();
    }
    protected void dg1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        int mn = 0;
        TextBox TB = (TextBox)e.Item.FindControl("TextBox1");
        // Text that is not an integer, or that is 0, stops the update with a message.
        if (!int.TryParse(TB.Text, out mn))
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请输入数正确的数量");
            return;
        }
        if (mn == 0)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("数量不能为0,请填写正确");
            return;
        }

        // The id is read from the first control of cell 1, which must be a data-bound literal; a
        // different column layout makes this cast throw outside the try.
        int ID = Convert.ToInt32(((System.Web.UI.DataBoundLiteralControl)(e.Item.Cells[1].Controls[0])).Text);
     
        try
        {
            string update_sql = "update yx_buyproduct set yx_kcnum=" + mn + " where yx_userid=" + top_vip1.user_id + " and yx_id=" + ID + "";
            Exc_sql.YX_ExecSql(update_sql);
            DrabeTra.DrabeTra_fc.Show_Msg("修改成功！", "#");

        }
        catch
        {
            DrabeTra.DrabeTra_fc.Show_Msg("参数错误");
        }

        // Edit mode is cleared and the grid rebound whether or not the update succeeded.
        dg1.EditItemIndex = -1;
        manage_band();
    }

    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        this.WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }
    protected void dg1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    public string SetUrl()
    {
        DrabeTra.SolsaLio_DB Exc_sql = new DrabeTra.SolsaLio_DB();
        string returnurl = Exc_sql.System_Title();
        return returnurl;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The message does not stop the method; with nothing checked, the id list falls back to 0
        // below.
        if (Request.Form["YX_CH"] == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请选择要删除的商品");
        }
        
        string allid =Request.Form["YX_CH"];
        string safeIds = "";
        if (allid != null)
        {
            // Only parts that parse as integers are kept: "12, 7,x,3" becomes "12,7,3".
            foreach (string part in allid.Split(','))
            {
                int pid;
                if (int.TryParse(part.Trim(), out pid))
                {
                    safeIds += (safeIds == "" ? "" : ",") + pid;
                }
            }
        }
        // An empty list becomes 0 so the IN clause is never empty.
        if (safeIds == "")
        {
            safeIds = "0";
        }

        int UserID = top_vip1.user_id;
        //通过用户id 和商品id 删除
        string de = "delete from yx_buyproduct where yx_id in (" + safeIds + ") and yx_userid=" + UserID.ToString() + "";
        Exc_sql.Executesql(de);
        manage_band();
    }

    /// <summary>
    /// Adds var days to the date in var1, for example an add time plus a validity of 15 days.
    /// </summary>
    protected DateTime sytime(object var, object var1)
    {
        DateTime dt = Convert.ToDateTime(var1);
        dt = dt.AddDays(Convert.ToInt32(var));
        return dt;
    }
}
