<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Admin_Btm.ascx.cs" Inherits="Admin_Admin_Btm" %>
<div style="text-align:center">Copyright <%=Websitname%> 页面执行时间：<asp:Label ID="Lab_time" runat="server" />秒</div>
