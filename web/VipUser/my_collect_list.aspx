<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="my_collect_list.aspx.cs" Inherits="VipUser_my_collect_list" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc" %>
<uc:Top_vip ID="top_vip1" runat="server" />
<a href="?iDepotType=1">收藏的商品</a> <a href="?iDepotType=2">收藏的店铺</a>
<form id="form1" runat="server">
<asp:Panel ID="p1" runat="server" Visible="false">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate><input type="checkbox" name="YX_CH" value="<%#Eval("YX_ID")%>" /><a href="../ShowProduct.aspx?YX_MID=<%#Eval("YX_CollID")%>"><%#Eval("YX_CollName")%></a> <%#Eval("YX_CollTime")%> <a href="?action=del&yx_id=<%#Eval("YX_ID")%>&iDepotType=1">删除</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" OnPageChanged="WebPager1_PageChanged" />
</asp:Panel>
<asp:Panel ID="p2" runat="server" Visible="false">
<asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate><input type="checkbox" name="YX_CH" value="<%#Eval("YX_ID")%>" /><a href="../showShop.aspx?uin=<%#GetUserId(Convert.ToInt32(Eval("YX_CollID")))%>"><%#Eval("YX_CollName")%></a> <%#Eval("YX_CollTime")%> <a href="?action=del&yx_id=<%#Eval("YX_ID")%>&iDepotType=2">删除</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<cc1:WebPager ID="WebPager2" runat="server" OnPageChanged="WebPager2_PageChanged" />
</asp:Panel>
<button name="del" value="del">删除所选</button>
</form>
