<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_GetNewsHtml.aspx.cs" Inherits="Admin_YX_GetNewsHtml" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<html><body><uc:YX_CheckLogin ID="chk1" runat="server" _Column="1" />
<form id="form1" runat="server">
ID <asp:TextBox ID="TextBox1" runat="server" />-<asp:TextBox ID="TextBox2" runat="server" /><asp:Button ID="Button1" runat="server" Text="按ID生成" OnClick="Button1_Click" />
时间 <input name="TextBox3" />-<input name="TextBox4" /><asp:Button ID="Button3" runat="server" Text="按时间生成" OnClick="Button3_Click" />
<asp:Button ID="Button2" runat="server" Text="全部生成" OnClick="Button2_Click" /> <asp:Button ID="Button4" runat="server" Text="生成未生成的" OnClick="Button4_Click" />
</form></body></html>
