<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_labewrite.aspx.cs" Inherits="YX_labe_Yx_labewrite" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<uc:YX_CheckLogin ID="chk1" runat="server" _Column="2" />
<form id="form1" runat="server">
<asp:DropDownList ID="DropDown_name" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDown_name_SelectedIndexChanged" />
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="生成标签" OnClick="Button1_Click" /><br /><asp:TextBox ID="TextBox1" runat="server" />
</form>
