/*
 * Renders the order-confirmation page for a logged-in buyer. Page_Load reads the user id from the
 * login cookie and, on first load only, builds an HTML fragment. The fragment lists the user's
 * saved delivery addresses as radio buttons, followed by an address entry form. It then runs a CMS
 * template through several tag passes, inserts the fragment and writes the whole page straight to
 * the response. A hidden "news" field, switched by client-side onclick handlers, marks whether a
 * saved address is chosen (1) or a new one is being typed (0). CartOrder needs the same login
 * cookie and walks the profile shopping cart item by item.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using PetShop.Model;
using DrabeTra;
using RALTAFEN.ProductPages;
using RALTAFEN.Pages;

public partial class CartBasket : System.Web.UI.Page
{
	 
	 
	protected System.Web.UI.HtmlControls.HtmlForm form1;
	string BuyerNoteInfo="";
	 
	string yx_userproname="";
	string yx_userprotel="";
	string yx_userproaddress="";
	string yx_userpropost="";
	int yx_id;
	int dwNum;
	string yhjg="";     //优惠金额
	int Pnothide;
	int news;
	int checkd;
	int yx_yhdyf;
    int yhfs;     //优惠方式
    public int userid;
	/// <summary>
	/// Read through HttpContext.Current when the page object is constructed, before Page_Load runs.
	/// It is echoed back into the hidden yx_id field at the end of the address form.
	/// </summary>
	string id=System.Web.HttpContext.Current.Request["YX_ID"];
	YX_sql Exsql=new YX_sql();
	string yx_userpromoble="";  //手机
    double dz = 10;             //代理折扣

  
	protected void Page_Load(object sender, System.EventArgs e)
	{
		string BuyNum=Request["bj"];
         
        //先判断是否登录
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "Yx_VipLogin.aspx");
            Response.End();
        }
        else
        {
            // A missing CH_userid value converts to 0, while a non-numeric value throws
            // FormatException.
            userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
        }
        string toResult="";
        string result = "";
        string resultrs = "";
        string shdz = "";  //收货地址模板

        // Postbacks skip the whole block, so Page_Load writes nothing for them.
        if (!IsPostBack)
        {
            #region 加载常用地址
            // The count only decides which form variant is built; the rows themselves come from
            // the reader opened on the next lines.
            int ck = Exsql.YX_Execint("select count(yx_id) from yx_promanger where yx_userid=" + userid + "");
            string yx_backurl = "select * from yx_promanger where yx_userid="+userid+"";
            SqlDataReader dlr = Exsql.Re_dr(yx_backurl);
            string user = "";
            string soblie = "";
            string tel = "";
            string address = "";
            string post = "";
            if (ck > 0)
            {
                // The image's onclick reveals the hidden entry div "xs" and sets news to 0,
                // switching from a saved address to a new one.
                shdz = "<tr><td width=18% align=right valign=top >选择收货地址：</td><td align=left class=desc>" +
                    "<img onclick=document.getElementById('xs').style.display='';document.getElementById('news').value='0'; style='cursor:hand' src=images/new_address.gif>";
                while (dlr.Read())
                {
                    // Every saved address becomes a radio named dz whose value is its yx_id, and
                    // each is emitted with checked. In one radio group the browser keeps only the
                    // last one selected.
                    shdz = shdz + "<div style='color:#808080;font-size:14px'><input type=radio onclick=document.getElementById('xs').style.display='none';document.getElementById('news').value='1'; checked name=dz value=" + Convert.ToInt32(dlr["yx_id"]) + ">" + HttpUtility.HtmlEncode(Convert.ToString(dlr["yx_userproname"])) + ";" + HttpUtility.HtmlEncode(dlr["yx_userpromoble"].ToString()) + "/" + HttpUtility.HtmlEncode(dlr["yx_userprotel"].ToString()) + ";" + HttpUtility.HtmlEncode(dlr["yx_userproaddress"].ToString()) + ";(" + HttpUtility.HtmlEncode(dlr["yx_userpropost"].ToString()) + ")</div>";
                    // After the loop these locals hold the last row's values, which match the
                    // radio left selected. They prefill the entry inputs below.
                    user = Convert.ToString(dlr["yx_userproname"]);
                    soblie = Convert.ToString(dlr["yx_userpromoble"]);
                    tel = Convert.ToString(dlr["yx_userprotel"]);
                    address = Convert.ToString(dlr["yx_userproaddress"]);
                    post = Convert.ToString(dlr["yx_userpropost"]);
                 

                }
                shdz = shdz + "</td></tr>";
                // With saved addresses, the entry div starts hidden and news starts at 1.
                shdz = shdz + "<tr><td colspan=2><div id=xs style='display:none'><table><tr><td width=18% align=right valign=top>收货人姓名：</td><td align=left class=desc><input name=news value=1 id=news type=hidden size=80 maxlength=100/><input value='" + HttpUtility.HtmlEncode(user) + "' dataType=Chinese msg=收货人姓名只能为中文 name=yx_userproname id=Precvinfo size=80 maxlength=100/>";
            }
            else
            {
                // With no saved addresses, the div is visible and news is 0. user is still empty
                // here, so the name box starts blank.
                shdz = shdz + "<tr><td colspan=2><div id=xs><table><tr><td width=18% align=right valign=top>收货人姓名：</td><td align=left class=desc><input name=news value=0 id=news type=hidden size=80 maxlength=100/><input dataType=Chinese value='" + HttpUtility.HtmlEncode(user) + "' msg=收货人姓名只能为中文 name=yx_userproname id=Precvinfo size=80 maxlength=100/>";
            }
            shdz = shdz + "</td></tr>";
            shdz = shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >联系电话：</td><td align=left class=desc>";
            shdz = shdz + "<input name=yx_userprotel id=yx_userprotel size=80 value='" + HttpUtility.HtmlEncode(tel) + "' dataType=Phone msg=请填写正确的电话号码 maxlength=100/><br>参照格式:000-00000000</td></tr>";
            shdz = shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >联系手机：</td><td align=left class=desc>";
            shdz = shdz + "<input name=yx_userpromoble id=yx_userpromoble size=80 value='" + HttpUtility.HtmlEncode(soblie) + "'  maxlength=100 dataType=Mobile msg=请填写正确的手机号码 /></td></tr>";
            shdz = shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >详细收货地址：</td><td align=left class=desc>";
            shdz = shdz + "<input name=yx_userproaddress id=yx_userproaddress size=80 value='" + HttpUtility.HtmlEncode(address) + "' maxlength=100 dataType=Require msg=请填写详细收货地址>";
            shdz = shdz + "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top >邮政编码：</td>";
            shdz = shdz + "<td align=left class=desc><input name=yx_userpropost id=yx_userpropost  value='" + HttpUtility.HtmlEncode(post) + "' size=80 maxlength=100 dataType=Zip msg=请填写正确的邮政编码>";
            shdz = shdz + "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top></td>";
            // The checkbox posts checkd=1 only when ticked. The form rows above are shared by both
            // branches.
            shdz = shdz + "<td align=left class=desc><div style=color:#808080><input type=checkbox value=1 name=checkd />保存为常用地址</div></td></tr></table></div></td></tr>" +
                "<input type=hidden value='" + HttpUtility.HtmlEncode(id) + "' name=yx_id>";

            // The reader stays open while the fragment is built and is closed only after the last
            // row has been consumed.
            dlr.Close();
            dlr.Dispose();
            #endregion

			StringBuilder htmbulider= new StringBuilder();
			DrabeTra_CMS cms=new DrabeTra_CMS();
            ArticleCMS cmstag = new ArticleCMS();
			result=cms.GetAllTag("CartBasket");
            result = cmstag.GetUserTag(result);
            // The ArticleCMS passes run between GetAllTag and the DrabeTra_CMS passes.
            // GetStaticTag runs last.
            result = cmstag.ReplaceHtmlTag(result);
			result=cms.GetUserTag(result);
			result=cms.ReplaceHtmlTag(result);
			result=cms.GetStaticTag(result);

            // The address fragment is inserted only after all tag passes, so none of them process
            // its markup.
            result = result.Replace("{$yx_basket_shdz$}", shdz);
			htmbulider.Append(result);
			// toResult is never assigned, so this placeholder is simply removed.
			htmbulider.Replace("{$Hope_Context$}",toResult);
			htmbulider.Replace("{$Hope_Brand$}","");
			htmbulider.Replace("{$Hope_Type$}","-确认购买-");
            htmbulider.Replace("{$Hope_Skin$}", cms.SitSkinName());
			 
			Response.Write(htmbulider.ToString());
		}
    }
     

	 

	#region CartOrder创建订单
	private void CartOrder()
	{
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
        else
        {
            userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
        }
		ICollection<CartItemInfo> items = this.Profile.ShoppingCart.CartItems;
		// The timestamp joins year, month, day, hour, minute and milliseconds with no zero padding
		// and no seconds, so its length varies.
		string str=System.DateTime.Now.Year.ToString()+System.DateTime.Now.Month.ToString()+System.DateTime.Now.Day.ToString()+System.DateTime.Now.TimeOfDay.Hours.ToString()+System.DateTime.Now.TimeOfDay.Minutes.ToString()+System.DateTime.Now.TimeOfDay.Milliseconds.ToString();
		StringBuilder temp=new StringBuilder();
		// An empty cart skips the loop entirely.
		if (items.Count > 0)
		{
			
			
			foreach (CartItemInfo item in items)
			{
				// Because the field is overwritten on each pass, it ends up holding the last
				// item's product id.
				this.yx_id= item.ProductId;
				string yx_proname=item.ProductName;
				int yx_num=item.Quantity;
				// The line total is quantity times unit price in decimal; for example, 3 × 12.50 =
				// 37.50.
				decimal smtotal=(decimal)item.Quantity * item.Price;//商品价格x数量=总额
			}

			
			
		}

	}
	#endregion
}
