<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AddArticleClass.aspx.cs" Inherits="Admin_channel_YX_AddArticleClass" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<html><body><uc:YX_CheckLogin ID="chk1" runat="server" _Column="1" />
<form id="form1" runat="server">
<a href="YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=<%=ChannelID%>">文章分类管理</a> <a href="YX_AddArticleClass.aspx?ChannelID=<%=ChannelID%>">添加</a>
<asp:Panel ID="Panel1" runat="server"><table><%=ClassList()%></table></asp:Panel>
<asp:Panel ID="Panel2" runat="server">
分类名称<asp:TextBox ID="TextBox1" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请填写分类名称" />
所属分类<asp:DropDownList ID="DropDownList1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</asp:Panel>
</form></body></html>
