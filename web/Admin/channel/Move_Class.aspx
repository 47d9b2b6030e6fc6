<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Move_Class.aspx.cs" Inherits="Admin_channel_Move_Class" %>
<%@ Register Src="~/Admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc" %>
<html><body><uc:YX_CheckLogin ID="chk1" runat="server" _Column="1" />
<form id="form1" runat="server"><asp:HiddenField ID="HiddenField1" runat="server" />
<%=ss()%> <%=ss1()%>
<asp:Button ID="Button1" runat="server" Text="移动" OnClick="Button1_Click" />
</form></body></html>
