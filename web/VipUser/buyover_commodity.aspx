<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="buyover_commodity.aspx.cs" Inherits="VipUser_buyover_commodity" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc" %>
<uc:Top_vip ID="top_vip1" runat="server" />
<form id="form1" runat="server">
结束的拍卖（共<%=tj()%>次出价）
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate><a href="../ShowProduct.aspx?YX_MID=<%#Eval("yx_proid")%>">商品<%#Eval("yx_proid")%></a> 我的出价<%#Eval("yx_reusercj")%> <%#YX_OrderStart(Convert.ToInt32(Eval("yx_proid")),Convert.ToDouble(Eval("yx_reusercj")),Convert.ToInt32(Eval("YX_paimaizt")))%></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" OnPageChanged="WebPager1_PageChanged" />
</form>
