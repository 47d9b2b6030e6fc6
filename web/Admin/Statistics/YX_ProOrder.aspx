<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_ProOrder.aspx.cs" Inherits="Admin_Statistics_YX_ProOrder" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="5" />
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound"><Columns><asp:TemplateColumn><ItemTemplate><%#Eval("YX_ProName")%> 订购<%#Eval("yx_sumcount")%>件</ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /> <asp:HyperLink ID="start" runat="server" Text="首页" /> <asp:HyperLink ID="prev" runat="server" Text="上一页" /> <asp:HyperLink ID="next" runat="server" Text="下一页" /> <asp:HyperLink ID="max" runat="server" Text="尾页" /> <asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
</form>
