using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using DrabeTra;

/// <summary>
/// The article categories of a channel: with YX_SF=Manage the list in tree order, each with its link to Move_Class;
/// else the form that adds a category at the top or under a chosen parent.
/// </summary>
public partial class Admin_channel_YX_AddArticleClass : System.Web.UI.Page
{
    public int ChannelID = Convert.ToInt32(HttpContext.Current.Request["ChannelID"]);

    protected void Page_Load(object sender, EventArgs e)
    {
        Panel1.Visible = Request["YX_SF"] == "Manage";
        Panel2.Visible = !Panel1.Visible;
        if (!IsPostBack && Panel2.Visible)
        {
            DropDownList1.Items.Add(new ListItem("一级分类", "0"));
            foreach (DataRow dr in Classes().Rows)
            {
                DropDownList1.Items.Add(new ListItem(HttpUtility.HtmlDecode(ClassName(dr)), dr["YX_ID"].ToString()));
            }
        }
    }

    /// <summary>The channel's categories in tree order: each one after its parent.</summary>
    private DataTable Classes()
    {
        return YX_sql.Table("select * from YX_Article_CMSClass where YX_ChannelClass=@p0 order by YX_OrderID,YX_RootID", ChannelID);
    }

    /// <summary>The category's name, indented by its depth as Move_Class lists it.</summary>
    private string ClassName(DataRow dr)
    {
        string s = "";
        for (int i = 0; i < Convert.ToInt32(dr["YX_DePath"]); i++)
        {
            s += "&nbsp;&nbsp;";
        }
        return s + (Convert.ToInt32(dr["YX_ParentID"]) == 0 ? "&nbsp;" : "├") + HttpUtility.HtmlEncode(dr["YX_ClassName"].ToString());
    }

    public string ClassList()
    {
        string s = "";
        foreach (DataRow dr in Classes().Rows)
        {
            s += "<tr><td>" + ClassName(dr) + "</td><td><a href=\"Move_Class.aspx?YX_MID=" + dr["YX_ID"] + "&ChannelID=" + ChannelID + "\">移动</a></td></tr>";
        }
        return s;
    }

    /// <summary>
    /// Adds the category as the last child of the chosen parent (0: the top level). Its order comes right
    /// after the parent's whole subtree, and the rows after it move down one; the previous last sibling links to it.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int parentID = Convert.ToInt32(DropDownList1.SelectedValue);
        string parentPath = "0";
        int dePath = 0;
        int rootID = 0;
        int orderID = Convert.ToInt32(YX_sql.Scalar("select isnull(max(YX_OrderID),0) from YX_Article_CMSClass"));
        if (parentID > 0)
        {
            DataRow parent = YX_sql.Table("select * from YX_Article_CMSClass where YX_ID=@p0", parentID).Rows[0];
            parentPath = parent["YX_ParentPath"] + "," + parentID;
            dePath = Convert.ToInt32(parent["YX_DePath"]) + 1;
            rootID = Convert.ToInt32(parent["YX_RootID"]);
            orderID = Convert.ToInt32(YX_sql.Scalar("select max(YX_OrderID) from YX_Article_CMSClass where YX_ID=@p0 or YX_ParentPath+',' like @p1", parentID, parentPath + ",%"));
            YX_sql.Exec("update YX_Article_CMSClass set YX_OrderID=YX_OrderID+1 where YX_OrderID>@p0", orderID);
            YX_sql.Exec("update YX_Article_CMSClass set YX_Child=YX_Child+1 where YX_ID=@p0", parentID);
        }
        object prev = YX_sql.Scalar("select top 1 YX_ID from YX_Article_CMSClass where YX_ParentID=@p0 order by YX_OrderID desc", parentID);
        int prevID = prev == null ? 0 : Convert.ToInt32(prev);
        YX_sql.Exec("insert into YX_Article_CMSClass (YX_ClassName,YX_ChannelClass,YX_ParentID,YX_ParentPath,YX_DePath,YX_RootID,YX_Child,YX_OrderID,YX_PrevID,YX_NextID) values (@p0,@p1,@p2,@p3,@p4,@p5,0,@p6,@p7,0)",
            TextBox1.Text.Trim(), ChannelID, parentID, parentPath, dePath, rootID, orderID + 1, prevID);
        int id = Convert.ToInt32(YX_sql.Scalar("select max(YX_ID) from YX_Article_CMSClass"));
        if (parentID == 0)
        {
            YX_sql.Exec("update YX_Article_CMSClass set YX_RootID=@p0 where YX_ID=@p0", id);
        }
        YX_sql.Exec("update YX_Article_CMSClass set YX_NextID=@p0 where YX_ID=@p1", id, prevID);
        DrabeTra_fc.Show_Msg("添加成功", "YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=" + ChannelID);
    }
}
