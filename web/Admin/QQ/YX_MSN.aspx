<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_MSN.aspx.cs" Inherits="Admin_QQ_YX_MSN" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="1" />
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server"><Columns><asp:HyperLinkField DataNavigateUrlFields="YX_ID" DataNavigateUrlFormatString="?id={0}" Text="删除" /></Columns></asp:GridView>
MSN<asp:TextBox ID="TextBox1" runat="server" /> 名称<asp:TextBox ID="TextBox2" runat="server" /> 说明<asp:TextBox ID="TextBox3" runat="server" /> <asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</form>
