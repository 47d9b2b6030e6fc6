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



public partial class Admin_YX_SitModel_YX_channel_SitModel : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    DrabeTra_CMS Cms = new DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Convert.ToInt32 turns a missing ChannelID into 0 but throws on non-numeric text, and
        // this runs on every request, postbacks included.
        HyperLink1.NavigateUrl = "YX_Admin_SitModel.aspx?ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        HyperLink2.NavigateUrl = "YX_Admin_SitModel.aspx?YX_FS=Add&ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        string _id = Request["YX_ID"];
        if (!IsPostBack)
        {
            //获得对应的它的频道ID
            HiddenField1.Value = Request["ChannelID"];
            // HiddenField1 keeps the channel id across postbacks so the batch-delete message can
            // send the user back to the same channel's list.
            HiddenField2.Value = Request["ChannelID"];
            //如果是添加样式
            if (Request.QueryString["YX_FS"] == "Add")
            {
                //获得下列列表采用的对应的路径
                bindDropdownlist(DropDownList4);
                Panel1.Visible = false;
                Panel2.Visible = true;
                Panel3.Visible = false;
            }//如果是编辑操作
            else if (Request.QueryString["YX_FS"] == "Edit")
            {
                HiddenField2.Value = Request["ChannelID"];
                bindDropdownlist(DropDownList5);

                DrabeTra_fc.Check_num(_id);//验证数字是否合格 
                Panel1.Visible = false;
                Panel2.Visible = false;
                Panel3.Visible = true;
                Exc_sql.Open();
                // The id is converted to Int16 outside the try, so an id above 32767 or a
                // non-numeric one ends the request instead of reaching the error message below.
                string _strsql = "select * from YX_CMSModel where YX_ID=" + Convert.ToInt16(_id) + "";
                SqlDataReader YX_dr = Exc_sql.Re_dr(_strsql);
                try
                {
                    if (YX_dr.Read())
                    {
                        // Ordinals 2, 3 and 5 depend on the column order that select * returns
                        // from YX_CMSModel; reordering the table's columns changes what fills
                        // these fields.
                        TextBox1.Text = YX_dr[2].ToString();
                        DropDownList3.SelectedValue = YX_dr[3].ToString();
                        DropDownList5.SelectedValue = Request["ChannelID"];
                        TextBox5.Text = YX_dr["YX_CMSSM"].ToString();
                        TextBox4.Text = YX_dr[5].ToString();
                        // This overrides the value set two lines up. If the stored channel is not
                        // among the bound options, setting SelectedValue throws and the catch
                        // hides the form.
                        DropDownList5.SelectedValue = YX_dr["ChannelID"].ToString();
                    }
                }
                catch (Exception Ex)
                {
                    //读取失败时不显示表单，以免保存时用空值覆盖原数据
                    Panel3.Visible = false;
                    DrabeTra_fc.Show_Msg("系统发生错误！" + Ex.Message);
                }
                finally
                {
                    YX_dr.Close(); Exc_sql.Close();
                }
            }   
            else
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                Panel3.Visible = false;
                bind();
            }
        }
    }
    //绑定数据源-对应列表数据分页显示
    private void bind()
    {
        //建立链接
        try
        {
            Exc_sql.Open();
            // Only models of the current template in this channel are listed. Any failure is
            // swallowed, which leaves the grid empty.
            string _strsql = "select * from YX_CMSModel where YX_TemplateType=" + Cms.TemplateID() + " and ChannelID=" + Convert.ToInt16(Request["ChannelID"]) + "";
            SqlDataAdapter _SqlDataAdapter_YX = new SqlDataAdapter(_strsql, Exc_sql.con);
            DataSet _SqlDataSet_YX = new DataSet();
            _SqlDataAdapter_YX.Fill(_SqlDataSet_YX, "CMS_1");
            dg1.DataSource = _SqlDataSet_YX.Tables["CMS_1"].DefaultView;
            // Binds every control on the page, not only dg1.
            this.DataBind();
        }
        catch
        {
        }
        finally
        {
            Exc_sql.Close();
        }

    }
    #region 样式
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager items have ItemIndex -1, so only data rows get the colours and
        // hover handlers.
        if (e.Item.ItemIndex != -1)
        {
            e.Item.Attributes.Add("bgcolor", "#EFFFDA");
            e.Item.Attributes.Add("style", "cursor:hand");
            // The handler is written into the attribute name, so the row renders as
            // onMouseOver=this.style.backgroundColor="#EDEBEF", an inline script assignment.
            e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
            e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
        }
    }
    #endregion
    #region 批量删除
    //多数据删除处理
    protected void Button2_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        string str = Request.Form["YX_CH"];
        string _strsql = "";
        System.Collections.Generic.List<string> _ids = new System.Collections.Generic.List<string>();
        // YX_CH is null when no box is ticked. Only parts that parse as integers survive, so "3,
        // 7,x" becomes "3,7".
        foreach (string _part in (str ?? "").Split(','))
        {
            int _idValue;
            if (int.TryParse(_part.Trim(), out _idValue))
            {
                _ids.Add(_idValue.ToString());
            }
        }
        _strsql = "delete from YX_CMSModel where YX_ID in (" + string.Join(",", _ids.ToArray()) + ")";
        // With no valid id the statement is never run, yet the success message below still shows.
        if (_ids.Count > 0)
        {
            Exc_sql.YX_ExecSql(_strsql);
        }
        DrabeTra_fc.Show_Msg("删除成功", "?ChannelID=" + HiddenField1.Value + "");
        Exc_sql.Close();
    }
    #endregion
    /// <summary>
    /// Saves a new model under the current template and the channel picked in DropDownList4. Errors
    /// are swallowed, so a failed insert shows neither a message nor a redirect.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string YX_CMSModelName = YX_fcname.Text.ToString();
        string YX_CMSType = DropDownList2.SelectedValue.ToString();
        string YX_CMSSM = TextBox2.Text;
        string YX_CMSContent = content1.Value;
        try
        {
            //采用默认模型进行编辑操作            
            string _strsql = "insert into YX_CMSModel (YX_CMSModelName,YX_CMSType,YX_CMSSM,YX_CMSContent,YX_TemplateType,ChannelID) values (@YX_CMSModelName,@YX_CMSType,@YX_CMSSM,@YX_CMSContent,@YX_TemplateType,@ChannelID)";
            Exc_sql.Open();
            SqlCommand sqlcom = new SqlCommand(_strsql, Exc_sql.con);
            sqlcom.Parameters.Add(new SqlParameter("@YX_CMSModelName", SqlDbType.VarChar, 50));
            sqlcom.Parameters["@YX_CMSModelName"].Value = YX_CMSModelName;
            sqlcom.Parameters.Add(new SqlParameter("@YX_CMSType", SqlDbType.VarChar, 50));
            sqlcom.Parameters["@YX_CMSType"].Value = YX_CMSType;
            sqlcom.Parameters.Add(new SqlParameter("@YX_CMSSM", SqlDbType.VarChar, 50));
            sqlcom.Parameters["@YX_CMSSM"].Value = YX_CMSSM;
            sqlcom.Parameters.Add(new SqlParameter("@YX_CMSContent", SqlDbType.Text, 50000));
            sqlcom.Parameters["@YX_CMSContent"].Value = YX_CMSContent;
            sqlcom.Parameters.Add(new SqlParameter("@YX_TemplateType", SqlDbType.SmallInt));
            sqlcom.Parameters["@YX_TemplateType"].Value = Cms.TemplateID();
            sqlcom.Parameters.Add(new SqlParameter("@ChannelID", SqlDbType.SmallInt));
            // The list's string value is converted to smallint only when the command executes; a
            // non-numeric value fails there.
            sqlcom.Parameters["@ChannelID"].Value = DropDownList4.SelectedValue;          
            sqlcom.ExecuteNonQuery();
            Response.Write("<script>alert('操作成功！');location.href='YX_Admin_SitModel.aspx?ChannelID=" + Request["ChannelID"].ToString() + "'</script>");
        }
        catch (Exception Ex)
        {
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        //修改以前的数据
        try
        {
            Exc_sql.Open();
            // Here the id conversion sits inside the try, so a bad YX_ID shows the error message
            // instead of ending the request.
            string _strsql = "Update YX_CMSModel set YX_CMSModelName=@YX_CMSModelName,YX_CMSType=@YX_CMSType,YX_CMSSM=@YX_CMSSM,YX_CMSContent=@YX_CMSContent,ChannelID=@ChannelID where YX_Id=" + Convert.ToInt16(Request["YX_ID"]) + "";
            SqlCommand sqlcom = new SqlCommand(_strsql, Exc_sql.con);
            sqlcom.Parameters.Add(new SqlParameter("@YX_CMSModelName", SqlDbType.VarChar, 50));
            sqlcom.Parameters["@YX_CMSModelName"].Value = TextBox1.Text;
            sqlcom.Parameters.Add(new SqlParameter("@YX_CMSType", SqlDbType.VarChar, 50));
            sqlcom.Parameters["@YX_CMSType"].Value = DropDownList3.SelectedValue;
            sqlcom.Parameters.Add(new SqlParameter("@YX_CMSSM", SqlDbType.VarChar, 50));
            sqlcom.Parameters["@YX_CMSSM"].Value = TextBox5.Text;
            sqlcom.Parameters.Add(new SqlParameter("@YX_CMSContent", SqlDbType.Text, 50000));
            sqlcom.Parameters["@YX_CMSContent"].Value = TextBox4.Text;          
            sqlcom.Parameters.Add(new SqlParameter("@ChannelID", SqlDbType.SmallInt));
            sqlcom.Parameters["@ChannelID"].Value = DropDownList5.SelectedValue; 
            sqlcom.ExecuteNonQuery();
            Exc_sql.Close();
            Response.Write("<script>alert('操作成功！');location.href='YX_Admin_SitModel.aspx?ChannelID=" + Request["ChannelID"].ToString() + "'</script>");
        }
        catch (Exception Ex)
        {
            DrabeTra_fc.Show_Msg("系统发生错误！回滚操作");
        }
        finally
        {
            Exc_sql.Close();
        }
    }
  
    /// <summary>
    /// The parameter hides the field of the same name. Callers pass DropDownList4 or DropDownList5,
    /// and whichever is passed gets the channels whose template has yx_template_selectedflag=1.
    /// </summary>
    private void bindDropdownlist(DropDownList DropDownList4)
    {
        //这里绑定采用工作指定计划的路径
        //必须是本身活动的模板集合下的频道
        Exc_sql.Open();
        string YX_CMSSQLConnection = "select YX_ID,YX_ChannelName from YX_Channel where YX_Template in(select yx_id from yx_template where yx_template_selectedflag=1)";
        SqlDataAdapter Adapter = new SqlDataAdapter();
        Adapter.SelectCommand = new SqlCommand(YX_CMSSQLConnection, Exc_sql.con);
        DataSet ds = new DataSet();
        Adapter.Fill(ds, "drop");
        DropDownList4.DataSource = ds;
        DropDownList4.DataTextField = "YX_ChannelName";
        DropDownList4.DataValueField = "YX_ID";
        DropDownList4.DataBind();
        Exc_sql.Close();
    }
}
