<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="prosx_list.ascx.cs" Inherits="Admin_prosx_list" %>
<%=ss()%>
