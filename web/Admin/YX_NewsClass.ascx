<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="YX_NewsClass.ascx.cs" Inherits="Admin_YX_NewsList" %>
<%=ss()%>
