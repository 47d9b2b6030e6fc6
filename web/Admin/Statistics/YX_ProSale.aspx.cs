/*
 * Lists verified products (YX_Veri=1) from YX_Product ranked by YX_XSNum descending, paged twenty
 * per page into grid dg1. A first request runs Page_Load and then bind1, which fetches the rows
 * through SolsaLio_DB.Db_ds and passes them to datalistbind for paging by the iPage query value.
 * The sic handler runs the same query again and pages by the iPage drop-down's selection. Every
 * paging link carries the Flag request value.
 */
using System; 
using System.Data ; 
using System.Data.SqlClient; 
using System.Web.UI.WebControls;
using DrabeTra;

public partial class Admin_Statistics_YX_ProSale : System.Web.UI.Page
{
    YX_sql  Exc_sql = new  YX_sql(); //连接数据库
    /// <summary>
    /// Appended to every paging link so the value given to Check_num in Page_Load reaches the next
    /// request as well.
    /// </summary>
    string flag = System.Web.HttpContext.Current.Request["Flag"];
    //商品销量分析
    protected void Page_Load(object sender, EventArgs e)
    {
       
        //页面通用验证码
        String sql = "";
        // Called on every request, before the first-load branch.
        DrabeTra_fc.Check_num(flag);


        if (!IsPostBack)
        {
            // The ranking is done by the SQL ORDER BY, and the pager keeps that order because no
            // view sort is set.
            sql = "select * from YX_Product where YX_Veri=1 order by YX_XSNum desc" ;
            bind1(sql);
        }
    }
    private void bind1(string sql)
    {
        // Exceptions from fetching or binding are written into the response text instead of the
        // grid, and the connection is closed either way.
        try
        {
            Exc_sql.Open();
            SolsaLio_DB cdm=new SolsaLio_DB();
            DataSet ds=cdm.Db_ds(sql,"YX_Prodect");
            dg1.DataSource =datalistbind(ds);
            dg1.DataBind();
        }
        catch (Exception ax)
        {
            Response.Write(ax.Message);
        }
        finally
        {
            Exc_sql.Close();              
        }
    }
    //数据库绑定
    private PagedDataSource datalistbind(DataSet dst)
    {
        //分页初始化      
        PagedDataSource pds=new PagedDataSource();
        pds.DataSource=dst.Tables[0].DefaultView;
        pds.AllowPaging=true;
        pds.PageSize=20;    //每页显示20行
        int curpage;
        if(Request["iPage"]!=null)
        {
            curpage=Convert.ToInt32(Request["iPage"]);     //超链接传来的页数
        }
        else
        {
            curpage=1;
        }
        // The pager is zero-based: iPage=1 gives index 0, which is rows 1–20; with 41 products
        // PageCount is 3 and the last page holds one row.
        pds.CurrentPageIndex =curpage-1;

        Label1.Text="当前页：第"+curpage.ToString()+"/"+pds.PageCount+"页";
        Label2.Text="共有"+pds.DataSourceCount+"条记录"+"　"+pds.PageSize+"/页";
        if(!pds.IsFirstPage)
        {
            prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(Convert.ToInt32(curpage)-1) + "&Flag=" + flag;
        }

        start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage=1"+ "&Flag=" + flag;
        if(!pds.IsLastPage)
        {
            // Request lookups ignore case, so ipage here is read back as iPage.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(curpage) + 1) + "&Flag=" + flag;
        }
        max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+pds.PageCount + "&Flag=" + flag;

        if(!IsPostBack)
        {
            // Only a first request fills the drop-down, so repeated binds don't add the same page
            // numbers twice.
            for (int i=1;i<pds.PageCount+1;i++)
            {
                iPage.Items.Add(new ListItem(i.ToString()+"页",i.ToString()));
            }
        }
        return pds;
    }    
    
    
    //选择产品排名
    protected void sic(Object   sender,EventArgs   e)
    {
        string sql = "";
        sql = "select * from YX_Product where YX_Veri=1 order by YX_XSNum desc" ;
        SolsaLio_DB cdm=new SolsaLio_DB();
        DataSet ds=cdm.Db_ds(sql,"temp2");
        //分页初始化   
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging=true;
        pds.PageSize=20;    //每页显示20行
        int curpage;
        // In this handler the page number comes from the drop-down, not the query string.
        if(iPage.SelectedValue!=null)
        {
            curpage=Convert.ToInt32(iPage.SelectedValue ) ;
        }
        else
        {
            curpage=1;
        }
        pds.CurrentPageIndex=curpage-1 ;
        
        Label1.Text="当前页：第"+curpage.ToString()+"/"+pds.PageCount+"页";
        Label2.Text="共有"+pds.DataSourceCount+"条记录"+"　"+pds.PageSize+"/页";
        if(!pds.IsFirstPage)
        {
            prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(Convert.ToInt32(curpage)-1) + "&Flag=" + flag;
        }

        start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage=1" + "&Flag=" + flag;
        if(!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(curpage) + 1) + "&Flag=" + flag;
        }
        max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+pds.PageCount + "&Flag=" + flag;

        if(!IsPostBack)
        {
            for(int i=1;i<pds.PageCount+1;i++)
            {
                iPage.Items.Add(new ListItem(i.ToString()+"页",i.ToString()));
            }
        }
        dg1.DataSource =pds;
        dg1.DataBind() ;
    }
    
    
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Skips header, footer and pager items, whose ItemIndex is -1.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor","#EFFFDA");
        e.Item.Attributes.Add("style","cursor:hand");
        // The key and value render together as onMouseOver=this.style.backgroundColor="#EDEBEF", a
        // script handler that recolours the row while the pointer is over it.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor","#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor","#F6F6F6");
    }

}
