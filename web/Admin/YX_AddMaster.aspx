<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AddMaster.aspx.cs" Inherits="YX_AddMaster" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<html><head runat="server"></head><body><form runat="server"><uc:YX_CheckLogin ID="chk1" runat="server" _Column="9" />
<asp:Panel ID="P2" runat="server">用户名 <asp:TextBox ID="YX_Manage" runat="server" /> 密码 <asp:TextBox ID="YX_Pwd" runat="server" TextMode="Password" /> <asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></asp:Panel>
<asp:Panel ID="P1" runat="server">用户名 <asp:TextBox ID="Tb1" runat="server" /> 原密码 <asp:TextBox ID="tb2" runat="server" TextMode="Password" /> 新密码 <asp:TextBox ID="tb3" runat="server" TextMode="Password" /> <asp:Button ID="Button2" runat="server" Text="修改" OnClick="Button2_Click" /></asp:Panel>
</form></body></html>
