<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Admin_Default" %>
<html><head runat="server"><script>function collapse(id){var s=document.getElementById(id).style;s.display=s.display=='none'?'':'none'}function over(t){}function out(t){}</script></head>
<body><table width="139"><%=MenList%><tr><td><p><a href="YX_SystemMaster.aspx" target="mainFrame">管理员</a> | <a href="YX_AddMaster.aspx" target="mainFrame">添加</a></p>
<p><a href="YX_Login_info.aspx" target="mainFrame">登录日志</a></p><p><a href="ManageImage.aspx" target="mainFrame">图片管理</a></p></td></tr></table></body></html>
