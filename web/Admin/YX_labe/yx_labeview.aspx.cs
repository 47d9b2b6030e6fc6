/*
 * Shows labels from yx_labewrite in dg1. When the request has YX_FX, it instead shows that label's
 * top-level attributes from yx_labeviwe in DataGrid1. The field Exsql is shared by every handler
 * and helper, and each one opens and closes it. The delete buttons take posted YX_CH ids through
 * IdList and redirect back to the matching view. Button4_Click repeats the label listing with a
 * type filter and an optional search term.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
public partial class Admin_YX_labe_yx_labeview : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    DrabeTra_CMS Cms = new DrabeTra_CMS();

    /// <summary>
    /// Any non-empty YX_FX selects the attribute view on first load; otherwise Panel1 is shown and
    /// Panel2 is left as it is.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string YX_FX = "";
      
        if (Request["YX_FX"] != null)
        {
             YX_FX = Request["YX_FX"].ToString();
        }
        if (IsPostBack == false)
        {
            if (YX_FX != "")
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                bind2();
            }
            else
            {
                Panel1.Visible = true;
                bind();
            }
           
        }
       

    }
    private void bind()
    {
        try
        {
                Exsql.Open();
                string str = "";
                // Higher yx_type first, so type 2 labels from the add page list before type 1.
                str = "select * from yx_labewrite order by yx_type desc";
                SqlDataAdapter mad = new SqlDataAdapter(str, Exsql.con);
                DataSet ds = new DataSet();
                mad.Fill(ds, "Cms3");

                dg1.DataSource = ds.Tables["Cms3"].DefaultView;
                dg1.DataBind();
           
        }
        catch (Exception h)
        {
            Response.Write(h.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
    private void bind2()
    {
        try
        {
            Exsql.Open();
            string str = "";
            str = "select * from yx_labeviwe where yx_bigid=@bigid and yx_paretid=0 order by yx_id desc";
            SqlDataAdapter mad = new SqlDataAdapter(str, Exsql.con);
            // A missing YX_FX is sent as an empty string, which matches no bigid.
            mad.SelectCommand.Parameters.AddWithValue("@bigid", (object)Request["YX_FX"] ?? "");
            DataSet ds = new DataSet();
            mad.Fill(ds, "Cms3");

            DataGrid1.DataSource = ds.Tables["Cms3"].DefaultView;
            DataGrid1.DataBind();

        }
        catch (Exception h)
        {
            Response.Write(h.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }


    protected void Button1_Click(object sender, EventArgs e)
    {


    }


    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // ItemIndex is -1 for header and footer rows, so only data rows get the colours.
        if (e.Item.ItemIndex == -1)
            return;
     
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The attribute name carries the handler text, so it renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF".
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    /// <summary>
    /// Returns 动态标签 for type 1 and 静态标签 for any other value, including 2.
    /// </summary>
    public string Cmstypename(int inc)                         //标签类型
    {
        string tpname = "";
        if (inc == 1)
        {
            tpname = "动态标签";
        }
        else
        {
            tpname = "静态标签";
        }
        return tpname;
    }
    /// <summary>
    /// Returns 选择类型 for type 1 and the fill-in text for any other value, including 0.
    /// </summary>
    public string Cmstypename2(int inc)                         //静态属性
    {
        string tpname = "";
        if (inc == 1)
        {
            tpname = "选择类型";
        }
        else
        {
            tpname = "填写类型(无参数)";
        }
        return tpname;
    }
    /// <summary>
    /// For tpye 1, joins the names of every row whose yx_paretid is inc, each followed by a green
    /// bar, e.g. children a and b give "a | b | " with a trailing bar; other types give an empty
    /// string.
    /// </summary>
    public string Cmstypename3(int inc,int tpye)                       //动态属性
    {
        string tpname = "";

        if (tpye ==1)
        {
            string sql = "select yx_name from yx_labeviwe where yx_paretid="+inc+"";
            SqlDataReader dr = Exsql.Re_dr(sql);
            while (dr.Read())
            {
                tpname = tpname + dr[0].ToString() + "&nbsp;<span style='font-weight:bold;color:green'>|</span>&nbsp;";
            }
            dr.Close();
        }
        else
        {
            tpname = "";
        }
        return tpname;
    }
    /// <summary>
    /// Returns Page_Type of the first YX_PageType row whose Page_TypeValue equals typeclass, or an
    /// empty string if none matches.
    /// </summary>
    public string RetStr(string typeclass)
    {
        string tname = "";
        Exsql.Open();
        
        string StrSql = "select * from YX_PageType where Page_TypeValue=@typeclass";
        SqlCommand csql = new SqlCommand(StrSql, Exsql.con);
        csql.Parameters.AddWithValue("@typeclass", typeclass ?? "");

        SqlDataReader dr = csql.ExecuteReader();

        try
        {
            if (dr.Read())
            {
                tname = dr["Page_Type"].ToString();
            }
        }
        catch { }
        finally
        {
            dr.Close();
            Exsql.Close();
        }
        return tname;
        
    }

    /// <summary>
    /// Keeps only entries that parse as integers and rejoins them with commas, e.g. "3, x,7" gives
    /// "3,7"; null gives "".
    /// </summary>
    private static string IdList(string ids)
    {
        if (ids == null)
        {
            return "";
        }
        List<string> list = new List<string>();
        foreach (string id in ids.Split(','))
        {
            int n;
            if (int.TryParse(id.Trim(), out n))
            {
                list.Add(n.ToString());
            }
        }
        return string.Join(",", list.ToArray());
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            string ids = IdList(Request.Form["YX_CH"]);
            string sql = "";

            // Labels are deleted first, then every attribute whose yx_bigid is among the same ids.
            sql = "delete from yx_labewrite where YX_ID in (" + ids + ")";
            Exsql.YX_ExecSql(sql);

            sql = "delete from yx_labeviwe where yx_bigid  in(" + ids + ")";
            Exsql.YX_ExecSql(sql);

            Response.Redirect("yx_labeview.aspx");
        }
        catch { }
        finally { Exsql.Close(); }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            string ids = IdList(Request.Form["YX_CH"]);
            string sql = "";

            // Deletes the checked attributes, then their direct children by yx_paretid; deeper
            // descendants are not reached.
            sql = "delete from yx_labeviwe where yx_id  in(" + ids + ")";
            Exsql.YX_ExecSql(sql);

            sql = "delete from yx_labeviwe where yx_paretid  in(" + ids + ")";
            Exsql.YX_ExecSql(sql);

            // Keeps YX_FX so the same label's attributes are shown again.
            Response.Redirect("yx_labeview.aspx?YX_FX="+ Request["YX_FX"] +"");
        }
        catch { }
        finally { Exsql.Close(); }
    }
    /// <summary>
    /// Every kind starts the filter with " where", so a search term adds its condition with "and".
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        string wrstr = "";
        // Value "1" keeps labels whose type is not 1, "2" keeps only type 1, and any other value
        // applies no type filter.
        switch (lclass.Value)
        {
            case "1":
                wrstr = wrstr + " where yx_type<>1";
                break;
            case "2":
                wrstr = wrstr + " where yx_type=1";
                break;
            default:
                wrstr = wrstr + " where 1=1";
                break;
        }
        if (sj.Text != "")
        {
            switch (sclass.Value)
            {
                case "1":
                    wrstr = wrstr + " and yx_id=@sj";
                    break;
                case "2":
                    wrstr = wrstr + " and yx_name like '%' + @sj + '%'";
                    break;
                case "3":
                    wrstr = wrstr + " and yx_value like '%' + @sj + '%'";
                    break;
                default:
                    break;
            }
        }
        
        try
        {

                Exsql.Open();
                string str = "";
                str = "select * from yx_labewrite "+wrstr+" order by yx_type desc";
                
                SqlDataAdapter mad = new SqlDataAdapter(str, Exsql.con);
                // @sj is added even when no condition uses it, which leaves the query unchanged.
                mad.SelectCommand.Parameters.AddWithValue("@sj", sj.Text);
                DataSet ds = new DataSet();
                mad.Fill(ds, "Cms3");

                dg1.DataSource = ds.Tables["Cms3"].DefaultView;
                dg1.DataBind();
            
        }
        catch (Exception h)
        {
            Response.Write(h.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
    protected void dg1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
