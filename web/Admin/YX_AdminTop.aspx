<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AdminTop.aspx.cs" Inherits="Admin_YX_AdminTop" %>
<html><body><b>管理后台</b> <a href="YX_readme.aspx" target="mainFrame">帮助</a> <a href="Logout.aspx" target="_top">退出</a></body></html>
