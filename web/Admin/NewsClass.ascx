<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="NewsClass.ascx.cs" Inherits="Admin_NewsClass" %>
<%=ss()%>
