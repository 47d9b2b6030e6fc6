<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Class_list.ascx.cs" Inherits="Admin_Class_list" %>
<%=ss()%>
