<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yx_labeupdat.aspx.cs" Inherits="Admin_YX_labe_yx_labeupdat" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="2" />
<form id="form1" runat="server">
编号<asp:TextBox ID="TextBox1" runat="server" /> 名称<asp:TextBox ID="TextBox2" runat="server" /> 值<asp:TextBox ID="TextBox3" runat="server" /> 类型<asp:TextBox ID="TextBox4" runat="server" />
<asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
</form>
