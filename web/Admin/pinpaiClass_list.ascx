<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="pinpaiClass_list.ascx.cs" Inherits="Admin_pinpaiClass_list" %>
<%=ss()%>
