/*
 * Reassigns products to another category. With tablestyle fixed at "onelb" and lbid at 33, it
 * reads every xlbid under category 33 from xlb. For each one, update moves all products of that
 * class to class 252.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class updatetype : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        //下面转换分类
        string tablestyle="onelb";
        int lbid=33;
        SqlConnection myConn = null;
		// The connection string comes from the xmbuyPath app setting. Fill opens and closes the
		// connection itself.
		myConn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["xmbuyPath"]);
        if(tablestyle=="onelb")
		{
			string a="select xlbid from xlb where lbid="+lbid+"";
			SqlDataAdapter myAdapter=new SqlDataAdapter(a,myConn);

			DataSet ld=new DataSet();
			myAdapter.Fill(ld,"table");
			DataTable t=ld.Tables[0];
			// Each row's first column is a subcategory id. Rows 40 and 41 would move products from
			// class 40 and then class 41.
			for(int j=0;j<t.Rows.Count;j++)
			{
				DataRow dlr=t.Rows[j];
				update(System.Convert.ToInt32(dlr[0])); //查找下级栏目
			}
		}
		else if(tablestyle=="twolb")
		{
			// This branch runs only when tablestyle is "twolb". It calls update with lbid itself
			// and does not run its query.
			string a="select slbid from slb where xlbid="+lbid+"";
			update(lbid);
		}
    }
    //转换分类
    public void update(int classid)
    {
        // The target class is 252. A classid of 0 is skipped, so products with class 0 are never
        // moved.
        int yx_typeclass=252;
		YX_sql myMoudesql=new YX_sql();
        if (classid!=0)
        {		
	        myMoudesql.Executesql("update yx_product set yx_class="+yx_typeclass+" where yx_class="+classid+"");
        }
	    
    }
}
