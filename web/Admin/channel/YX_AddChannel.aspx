<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AddChannel.aspx.cs" Inherits="Admin_Channel_YX_AddChannel" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<html><body><uc:YX_CheckLogin ID="chk1" runat="server" _Column="1" />
<form id="form1" runat="server">
名称<asp:TextBox ID="Channelname" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Channelname" ErrorMessage="请填写名称" />
描述<input id="exc" type="text" runat="server" /> 目录<input id="dir" type="text" runat="server" /> Url<input id="url" type="text" runat="server" />
<asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="1">文章频道</asp:ListItem><asp:ListItem Value="2">商品频道</asp:ListItem></asp:DropDownList>
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</form></body></html>
