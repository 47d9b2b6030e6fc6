/*
 * Builds a parameterised tag string from a label stored in yx_labewrite. For a type-1 label,
 * databind creates one input in PlaceHolder1 per top-level yx_labeviwe entry: a dropdown of the
 * entry's children or a text box, each refilled from posted values. Button1_Click rebuilds these
 * controls, collects the chosen child values and typed texts from the request, and writes
 * {#value*part1,part2,...#} into TextBox1. A label of any other type yields {$value$} and hides
 * Button1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Caching;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public class YX_labe_Yx_labewrite : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    protected global::Admin_YX_CheckLogin chk1;
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink1;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink2;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink3;
    
    protected global::System.Web.UI.WebControls.DropDownList DropDown_name;
    
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    
    protected global::System.Web.UI.WebControls.Button Button1;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected global::Admin_Admin_Btm chp1;
    
    protected global::PetShop.Model.ProfileCommon Profile {
        get {
            return ((global::PetShop.Model.ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // The label list is filled only on the first load. On postbacks it returns from view state
        // with the user's selection intact.
        if (!IsPostBack)
        {

            DropDown_name.Items.Clear();
            // The placeholder is item 0; databind finds no label for it and returns early.
            DropDown_name.Items.Add("选择标签");
            YX_sql sqlh = new YX_sql();//创建对象
            sqlh.Open();
            string sglh = "select * from yx_labewrite";
            SqlDataReader drlh = sqlh.Re_dr(sglh);
            try
            {
                while (drlh.Read())
                {

                    DropDown_name.Items.Add(drlh["yx_name"].ToString());

                }
            }
            catch (Exception erro)
            {
                // A read error is written into the page, and the list keeps the items added before
                // it.
                Response.Write(erro.Message);
            }
            finally
            {
                sqlh.Close();
            }

        }
    }

    /// <summary>
    /// Controls created in a previous request are not recreated automatically, so they are rebuilt
    /// whenever the selected label changes.
    /// </summary>
    protected void DropDown_name_SelectedIndexChanged(object sender, EventArgs e)
    {

        databind(); 

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // databind recreates the entry controls and refills them from the posted values, so the
        // form still shows the user's choices after the tag is generated.
        databind();
        //这儿是当生成标签出现biaoqia类型为1的情况下   点击生成按钮执行动作将生成的标签输出

        TextBox1.Text = null;
        YX_sql sqlna = new YX_sql();
        
        string strId = null;
        
        string sglh = null;
        string strnameid = null;
        string strva = null;
        string strall = null;

        
        sglh = DropDown_name.SelectedItem.ToString();                                         //获取所查取标签的名字Id
        strId = "select yx_id,yx_name,yx_value from yx_labewrite where yx_name='" + sglh.Replace("'", "''") + "'"; //通过标签的 名字获取标签的id
        SqlDataAdapter danea = new SqlDataAdapter(strId, sqlna.con);
        SqlCommand comaa = new SqlCommand(strId);                                              //sql语句连接对象
        DataSet dseta = new DataSet();                                                         //数据集对象
        danea.Fill(dseta, "tab");   //填充数据集

        if (dseta.Tables[0].Rows.Count != 0)
        {
            // strva is the label's own value, which becomes the head of the tag before the *.
            strva = dseta.Tables[0].Rows[0]["yx_value"].ToString();
            int b = Convert.ToInt32(dseta.Tables[0].Rows[0]["yx_id"].ToString());//父Id


            // Top-level entries of label b, the same rows and order databind used to build the
            // inputs.
            strnameid = "select yx_id,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_bigid='" + b + "'" + " and yx_paretid='" + 0 + "'"; //创建语句查出子ID
            SqlDataAdapter dane = new SqlDataAdapter(strnameid, sqlna.con);
            SqlCommand comd = new SqlCommand(strnameid);
            DataSet dste = new DataSet();
            dane.Fill(dste, "tab");
            for (int i = 0; i < dste.Tables[0].Rows.Count; i++)
            {
                Label lb = new Label();
                int t = Convert.ToInt32(dste.Tables[0].Rows[i]["yx_tpye"].ToString());
                string strI = dste.Tables[0].Rows[i]["yx_name"].ToString();
                lb.ID = strI;
               

                if (strI == lb.Text.ToString())
                {
                    dste.Tables[0].Rows[i]["yx_value"].ToString();
                }
                // ci is the entry id. databind gave this entry's dropdown that id, so Request[ci]
                // holds the id of the selected child.
                int ci = Convert.ToInt32(dste.Tables[0].Rows[i]["yx_id"].ToString());
                strnameid = "select yx_name,yx_value,yx_id from yx_labeviwe where yx_paretid='" + ci + "' and yx_bigid='" + b + "'";
                SqlDataAdapter dane1 = new SqlDataAdapter(strnameid, sqlna.con);
                SqlCommand comd1 = new SqlCommand(strnameid);
                DataSet dste1 = new DataSet();
                dane1.Fill(dste1, "tab");
                if (t == 1)  //获取多选框的类型
                {
                    DropDownList dw = new DropDownList();
                    // Each child id is compared with the posted value, and the matching child's
                    // yx_value is appended. If nothing was posted under that key, this entry adds
                    // nothing to the tag.
                    for (int j = 0; j < dste1.Tables[0].Rows.Count; j++)
                    {
                        string strv = dste1.Tables[0].Rows[j]["yx_id"].ToString();
                        // dw is never placed on the page; its ID only carries the child id for the
                        // comparison below.
                        dw.ID = strv;
                        string strW = "";
                        strW = System.Convert.ToString(Request[System.Convert.ToString(ci)]);

                        if (dw.ID == strW)
                        {
                            strall = strall + dste1.Tables[0].Rows[j]["yx_value"].ToString() + ",";
                        }
                    }

                }
                if (t == 0) //获取文本框的值将其进行连接
                {
                    string strid = "tb" + dste.Tables[0].Rows[i]["yx_id"].ToString();
                    // Text boxes were named tb plus the entry id. A value that was not posted
                    // still adds its comma, which leaves an empty segment such as a,,b.
                    strall = strall + System.Convert.ToString(Request[strid]) + ",";
                }

            }

            // Drops the trailing comma. With value news, a selected child value 5 and a typed 10,
            // strall is 5,10, and the tag becomes {#news*5,10#}. With no entries strall stays null
            // and the tag is {#news*#}.
            if (!string.IsNullOrEmpty(strall))
            {
                strall = strall.Substring(0, strall.Length - 1);
            }
            TextBox1.Text = "{#" + strva + "*" + strall + "#}";//将文本设置为生成的标签
        }

    }

    /// <summary>
    /// Rebuilds the input form for the selected label. It must run on every postback that needs the
    /// dynamic controls, because they exist only for the request that adds them.
    /// </summary>
    public void databind()         
    {
        Button1.Visible = true;
        TextBox1.Text = null;
        PlaceHolder1.Dispose();
        string sglh = DropDown_name.SelectedItem.ToString();
        YX_sql sqlh = new YX_sql();//创建对象
        string strId = "select yx_id,yx_type,yx_value from yx_labewrite where yx_name='" + sglh.Replace("'", "''") + "'";
        SqlDataAdapter danea = new SqlDataAdapter(strId, sqlh.con);
        SqlCommand com = new SqlCommand(strId);
        DataSet dset = new DataSet();                                              //数据集对象                         //sql语句连接对象
        danea.Fill(dset, "tab");    //填充数据集
        // No row matches, for example for the placeholder, so the placeholder stays empty.
        if (dset.Tables[0].Rows.Count == 0)
        {
            return;
        }

        if (Convert.ToInt32(dset.Tables[0].Rows[0]["yx_type"].ToString()) != 1)
        {
            // A label whose type is not 1 has no inputs: its value is shown wrapped as {$value$}
            // and the generate button is hidden.
            TextBox1.Text = "{$" + dset.Tables[0].Rows[0]["yx_value"].ToString() + "$}";
            Button1.Visible = false;
            return;
        }

        if (Convert.ToInt32(dset.Tables[0].Rows[0]["yx_type"].ToString()) == 1)
        {
            int b = Convert.ToInt32(dset.Tables[0].Rows[0]["yx_id"].ToString());
            strId = "select yx_id,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_bigid='" + b + "'" + " and yx_paretid='" + 0 + "'"; //创建数据库选择语句
            danea = new SqlDataAdapter(strId, sqlh.con);
            com = new SqlCommand(strId);
            dset = new DataSet();
            danea.Fill(dset, "tab");

            for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
            {
                Label lb = new Label();
                int t = Convert.ToInt32(dset.Tables[0].Rows[i]["yx_tpye"].ToString());
                // The name is HTML-encoded because a Label renders its Text as markup; the control
                // ID uses the raw name.
                lb.Text = "<br>" + HttpUtility.HtmlEncode(dset.Tables[0].Rows[i]["yx_name"].ToString()) + ":&nbsp;";
                lb.ID = dset.Tables[0].Rows[i]["yx_name"].ToString();
                PlaceHolder1.Controls.Add(lb);

                int ci = Convert.ToInt32(dset.Tables[0].Rows[i]["yx_id"].ToString());
                strId = "select yx_name,yx_value,yx_id from yx_labeviwe where yx_paretid='" + ci + "' and yx_bigid='" + b + "'";
                SqlDataAdapter dane = new SqlDataAdapter(strId, sqlh.con);
                SqlCommand comd = new SqlCommand(strId);
                DataSet dste = new DataSet();
                dane.Fill(dste, "tab");
                if (t == 1)  //什么类型给什么控件
                {
                    DropDownList dw = new DropDownList();
                    // Naming the dropdown after the entry id is what lets Button1_Click find its
                    // posted value as Request[ci].
                    dw.ID = ci.ToString();
                    PlaceHolder1.Controls.Add(dw);
                    for (int j = 0; j < dste.Tables[0].Rows.Count; j++)
                    {
                        // Item text is the child name (column 0) and item value is the child id
                        // (column 2), matching the id comparison in Button1_Click.
                        ListItem li = new ListItem(dste.Tables[0].Rows[j][0].ToString(), dste.Tables[0].Rows[j][2].ToString());
                        dw.Items.Add(li);
                        // The previous choice is read straight from the posted form under the bare
                        // control id and reselected.
                        if (Request[ci.ToString()] != null)
                        {
                            if (Request[ci.ToString()].ToString() == dste.Tables[0].Rows[j][2].ToString())
                            {
                                dw.Items[Convert.ToInt32(j)].Selected = true;
                            }

                        }


                    }

                }
                if (t == 0)
                {
                    TextBox tb = new TextBox();
                    tb.Text = null;
                    // The tb prefix keeps text-box keys apart from the dropdown keys, which are
                    // bare entry ids.
                    tb.ID = "tb" + dset.Tables[0].Rows[i]["yx_id"].ToString();
                    if (Request["tb" + dset.Tables[0].Rows[i]["yx_id"].ToString()] != null)
                    {
                        tb.Text = Request["tb" + dset.Tables[0].Rows[i]["yx_id"].ToString()];
                    }
                    tb.Width = 100;
                    PlaceHolder1.Controls.Add(tb);
                }

            }
        }


      
    }
}
